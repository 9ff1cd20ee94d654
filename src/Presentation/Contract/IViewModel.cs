/*
 * View model contract: a validity check, a reset, an observable message list, an error message, a
 * loading flag and the screen name.
 */
using System.Collections.ObjectModel;

namespace pribeRel.Presentation.Contract
{
    public interface IViewModel
    {
        bool IsValid();
        void Reset();
        ObservableCollection<PageMessage> Messages { get; }
        PageErrorMessage ErrorMessage { get; }
        bool ShowLoading { get; }
        string ScreenName { get; }
    }
}
