/*
 * Placeholder view model with nothing to show: no error, no loading, no screen name and an empty
 * message list. It is always valid, and Reset does nothing.
 */
using System.Collections.ObjectModel;
using GalaSoft.MvvmLight;

namespace pribeRel.Presentation.Contract.Steps
{
    public class EmptyViewModel : ViewModelBase, IViewModel
    {
        public PageErrorMessage ErrorMessage => null;
        public bool ShowLoading => false;
        public string ScreenName => null;
        public ObservableCollection<PageMessage> Messages { get; } = new ObservableCollection<PageMessage>();

        public bool IsValid()
        {
            return true;
        }

        public void Reset()
        {
        }
    }
}
