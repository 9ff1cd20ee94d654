/*
 * View model for the capture-failure screen. Its only action, OnAccept, forwards to the step's
 * Accept. It holds no input, so it reports itself as valid, never loading, and with nothing to
 * reset.
 */
using System.Collections.ObjectModel;
using GalaSoft.MvvmLight;

namespace pribeRel.Presentation.Contract.Steps.FacialVerification
{
    public class LivenessCaptureFailureViewModel : ViewModelBase, IViewModel
    {
        private readonly LivenessCaptureFailureStep _livenessCaptureFailureStep;

        public ObservableCollection<PageMessage> Messages { get; } = new ObservableCollection<PageMessage>();

        public const string NoLivenessCaptureFailureTitle = "No internet LivenessCaptureFailure";
        public const string NoLivenessCaptureFailureMessage = "Check you are connected to the internet and flight mode is turned off.";
        public const string DismissButton = "Dismiss";

        public LivenessCaptureFailureViewModel(LivenessCaptureFailureStep livenessCaptureFailureStep)
        {
            _livenessCaptureFailureStep = livenessCaptureFailureStep;
        }

        public void OnAccept()
        {
            _livenessCaptureFailureStep.Accept();
        }

        /// <summary>
        /// A null error and screen name, a fixed false for loading and a fixed true for validity
        /// meet the IViewModel contract without keeping any state.
        /// </summary>
        public PageErrorMessage ErrorMessage => null;

        public bool ShowLoading => false;

        public string ScreenName => null;

        public bool IsValid() => true;

        public void Reset()
        {
            // no data to reset!
        }
    }
}
