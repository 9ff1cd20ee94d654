/*
 * Holds the state of one liveness capture: the token and streaming URL it starts with, live
 * progress, scan status and the outcome. Each progress change reformats the percentage label and
 * shows Cancel. BeginScan sets the status to Started, and Cancel sets it to Cancelled before
 * calling the step, which makes IsValid false. Each Set…Outcome method records one kind of result
 * and clears the fields of the other two, so IsFailure and IsError reflect the latest call.
 */
using System.ComponentModel;
using EnsureThat;
using GalaSoft.MvvmLight;
using pribeRel.Presentation.Contract.Controls;

namespace pribeRel.Presentation.Contract.Steps.FacialVerification
{
    public class FacialVerificationLivenessViewModel : FormViewModel
    {
        private const string _navigationBarTitleText = "Review Photo";
        public enum ScanStatus
        {
            NotStarted,
            Started,
            Cancelled
        }
        public ScanStatus ScanningStatus { get; private set; }
        public const string ConnectingSDKMessage = "Connecting...";

        public override string ScreenName => "Review photo - processing screen";
        public LabelControl NavigationBarTitle { get; }
        public string LivenessStreamingUrl { get; }
        public string LivenessToken { get; }
        public ObservableProperty<double> LivenessProgress { get; }
        public LabelControl ProgressControl { get; }
        public LabelControl MessageControl { get; }

        public string EncodedImagePreview { get; private set; }
        public string Token { get; private set; }
        public LivenessFailureDetails Failure { get; private set; }
        public LivenessErrorDetails Error { get; private set; }
        public LabelledButtonControl StartButton { get; }
        public LabelledButtonControl CancelButton { get; }

        protected override string StepName { get; } = "facialverification.liveness";

        public FacialVerificationLivenessViewModel(INavigationMediator navigationMediator, FacialVerificationLivenessStep step, string livenessToken, string livenessStreamingUrl) :
            base(navigationMediator)
        {
            // Rejects a null, empty or whitespace token or URL before any state is set.
            EnsureArg.IsNotNullOrWhiteSpace(livenessToken);
            EnsureArg.IsNotNullOrWhiteSpace(livenessStreamingUrl);

            LivenessToken = livenessToken;
            LivenessStreamingUrl = livenessStreamingUrl;
            LivenessProgress = new ObservableProperty<double>(0);
            ScanningStatus = ScanStatus.NotStarted;

            NavigationBarTitle = new LabelControl(_navigationBarTitleText, CreateLocatorIdentifier("title"));
            // At the starting progress of 0 this label reads "0%"; the change handler below keeps
            // it up to date.
            ProgressControl = new LabelControl($"{LivenessProgress.Value * 100:0.#}%", CreateLocatorIdentifier("progress"));
            MessageControl = new LabelControl(string.Empty, CreateLocatorIdentifier("message"));
            StartButton = new LabelledButtonControl(navigationMediator, step.CompleteLiveness, "Start", CreateLocatorIdentifier("start"), "Completes liveness capture");
            // The status becomes Cancelled before the step callback runs, so an IsValid check made
            // from OnCancel already returns false.
            CancelButton = new LabelledButtonControl(navigationMediator, () =>
            {
                ScanningStatus = ScanStatus.Cancelled;
                step.OnCancel();
            }, "Cancel", CreateLocatorIdentifier("cancel"), "Cancels the liveness process");
            // Stays hidden until the first progress change.
            CancelButton.Visible = false;

            LivenessProgress.PropertyChanged += LivenessProgress_PropertyChanged;
        }

        /// <summary>
        /// Runs on every progress change. It shows Cancel and formats the fraction as a percentage
        /// with at most one decimal place. For example, 0.4567 becomes "45.7%" and 1 becomes
        /// "100%".
        /// </summary>
        private void LivenessProgress_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            CancelButton.Visible = true;
            ProgressControl.Label = $"{LivenessProgress.Value * 100:0.#}%";
        }

        public void BeginScan() => ScanningStatus = ScanStatus.Started;

        /// <summary>
        /// Keeps the token and preview image and clears any failure or error left from an earlier
        /// attempt.
        /// </summary>
        public void SetSuccessfulOutcome(string encodedImagePreview, string token)
        {
            Failure = null;
            Token = token;
            EncodedImagePreview = encodedImagePreview;
            Error = null;
        }

        /// <summary>
        /// Clears the token and preview, so after this call only Failure is set and IsFailure is
        /// true.
        /// </summary>
        public void SetFailureOutcome(LivenessFailureDetails livenessFailure)
        {
            Failure = livenessFailure;
            Token = null;
            EncodedImagePreview = null;
            Error = null;
        }

        /// <summary>
        /// Leaves only Error set, so IsError is true and IsFailure is false.
        /// </summary>
        public void SetErrorOutcome(LivenessErrorDetails livenessError)
        {
            Failure = null;
            Token = null;
            EncodedImagePreview = null;
            Error = livenessError;
        }

        /// <summary>
        /// Only a cancelled scan is invalid; the NotStarted and Started statuses both pass.
        /// </summary>
        public override bool IsValid()
        {
            return ScanningStatus != ScanStatus.Cancelled;
        }

        public bool IsFailure => Failure != null;
        public bool IsError => Error != null;
    }
}
