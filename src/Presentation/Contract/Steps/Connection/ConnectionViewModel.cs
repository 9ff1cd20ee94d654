/*
 * Backs the no-internet-connection screen with fixed text and a Dismiss action that forwards to
 * the step. It implements IViewModel directly with constant answers: IsValid always true,
 * ShowLoading always false, ErrorMessage always null, and Reset does nothing.
 */
using System.Collections.ObjectModel;
using GalaSoft.MvvmLight;

namespace pribeRel.Presentation.Contract.Steps.Connection
{
    public class ConnectionViewModel : ViewModelBase, IViewModel
    {
        private readonly ConnectionStep _connectionStep;

        public const string NoConnectionTitle = "No internet connection";
        public const string NoConnectionMessage = "Check you are connected to the internet and flight mode is turned off.";
        public const string DismissButton = "Dismiss";

        /// <summary>
        /// Starts empty; nothing in this class adds to it.
        /// </summary>
        public ObservableCollection<PageMessage> Messages { get; } = new ObservableCollection<PageMessage>();

        public ConnectionViewModel(ConnectionStep connectionStep)
        {
            _connectionStep = connectionStep;
        }

        public void OnDismiss()
        {
            _connectionStep.Dismiss();
        }
        
        public PageErrorMessage ErrorMessage => null;

        public bool ShowLoading => false;
        public string ScreenName => "connection";

        public bool IsValid()
        {
            return true;
        }

        public void Reset()
        {
        }
    }
}
