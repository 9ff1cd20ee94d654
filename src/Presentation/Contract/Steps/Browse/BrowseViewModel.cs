/*
 * Holds a URL for a browse step that has no form: no error, no loading state, no screen name, no
 * messages and nothing to reset. IsValid is true only when the URL parses as an absolute URI, so a
 * null, relative or malformed value fails.
 */
using System;
using System.Collections.ObjectModel;
using GalaSoft.MvvmLight;

namespace pribeRel.Presentation.Contract.Steps.Browse
{
    public class BrowseViewModel: ViewModelBase, IViewModel
    {
        public PageErrorMessage ErrorMessage => null;
        public string Url { get; }
        public bool ShowLoading => false;
        public string ScreenName => null;
        public ObservableCollection<PageMessage> Messages { get; } = new ObservableCollection<PageMessage>();

        public BrowseViewModel(string url)
        {
            Url = url;
        }

        public bool IsValid()
        {
            return Uri.TryCreate(Url, UriKind.Absolute, out var dummy);
        }

        public void Reset()
        {
            //NoOp
        }
    }
}
