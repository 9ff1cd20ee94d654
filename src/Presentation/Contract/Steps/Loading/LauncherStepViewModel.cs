/*
 * Minimal welcome-screen view model that displays an outage alert. It wraps the given alert in an
 * OutageAlertViewModel and meets IViewModel with fixed answers: no error message, no loading
 * indicator, an empty message list, always valid, and nothing to reset.
 */
using System.Collections.ObjectModel;
using pribeRel.Presentation.Contract.Steps.Loading.Alert;

namespace pribeRel.Presentation.Contract.Steps.Loading
{
    public class LauncherStepViewModel : LocatorViewModel, IViewModel
    {
        public OutageAlertViewModel Alert { get; }

        public PageErrorMessage ErrorMessage => null;

        public bool ShowLoading => false;

        protected override string StepName => "outage";

        public ObservableCollection<PageMessage> Messages { get; } = new ObservableCollection<PageMessage>();

        public string ScreenName => "Welcome";

        public LauncherStepViewModel(OutageAlert alert)
        {
            Alert = new OutageAlertViewModel(alert);
        }

        
        public bool IsValid()=> true;
           

        public void Reset()
        {
        }
    }
}
