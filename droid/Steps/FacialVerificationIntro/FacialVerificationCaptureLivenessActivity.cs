/*
 * Runs the iProov face liveness scan on Android and feeds its results into
 * FacialVerificationLivenessViewModel. On load, if no scan has started, it registers a listener
 * and builds SDK options that include certificate resource ids from the dependency service. It
 * then calls BeginScan and launches the SDK with the view model's streaming URL and token. The
 * nested listener turns SDK callbacks into view model updates. Success, failure, error and a
 * launch exception each record an outcome and then execute the start button's tap command, while a
 * cancel runs the cancel button's command. The listener is unregistered on cancel and on destroy.
 */
using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using iProov.Android;
using pribeRel.Droid.AssetProviders;
using pribeRel.Droid.Steps.FacialVerification;
using pribeRel.Services.Dependency.Contract;
using pribeRel.Presentation.Contract.Steps.FacialVerification;
using System;
using System.Linq;

namespace pribeRel.Droid.Steps.FacialVerificationIntro
{
    [Activity(Label = "pribeRel",
              Theme = "@style/pribeRel.Theme.NoActionBar",
              WindowSoftInputMode = SoftInput.StateHidden,
              ScreenOrientation = ScreenOrientation.Portrait)]
    public class FacialVerificationCaptureLivenessActivity : FacialVerificationCaptureActivity
    {
        /// <summary>
        /// The listener is registered with the SDK in OnViewModelLoaded, and is unregistered and
        /// set to null in OnDestroy.
        /// </summary>
        private IProovListener listener;

        private TextView _progressLabel;
        private TextView _messageLabel;
        private Button _cancelButton;

        /// <summary>
        /// Application is cast to BaseApplication, so the app's Application class must derive from
        /// it.
        /// </summary>
        private IDependencyService DependencyService => ((BaseApplication)Application).DependencyService;

        protected override void OnViewModelLoaded()
        {
            SetContentView(Resource.Layout.FacialVerificationCapturePage);

            _progressLabel = FindViewById<TextView>(Resource.Id.Progress);
            _messageLabel = FindViewById<TextView>(Resource.Id.Message);
            _cancelButton = FindViewById<Button>(Resource.Id.Cancel_Button);

            // The SDK is launched only while the scan status is NotStarted. In any other status,
            // loading just shows the layout and bindings.
            if (ViewModel.ScanningStatus == FacialVerificationLivenessViewModel.ScanStatus.NotStarted)
            {
                try
                {
                    listener = new IProovListener(ViewModel);
                    // The listener is registered before Launch so that callbacks from the scan
                    // reach the view model.
                    IProov.RegisterListener(listener);

                    var certificateProvider = DependencyService.Resolve<ICertificateProvider>();
                    var options = new IProov.Options();
                    options.Ui.Filter = IProov.Filter.Shaded;
                    options.Ui.LineColor = Android.Graphics.Color.White;
                    options.Ui.BackgroundColor = Android.Graphics.Color.Black;
                    options.Ui.LineColor = Android.Graphics.Color.White;
                    options.Ui.GenuinePresenceAssurance.NotReadyTintColor = Android.Graphics.Color.Orange;
                    options.Ui.GenuinePresenceAssurance.ReadyTintColor = Android.Graphics.Color.Green;
                    options.Ui.LivenessAssurance.PrimaryTintColor = Android.Graphics.Color.Blue;
                    options.Ui.Title = string.Empty;
                    options.Ui.GenuinePresenceAssurance.AutoStartDisabled = false;
                    options.Ui.EnableScreenshots = false;
                    options.Ui.Orientation = iProov.Android.Orientation.Portrait;
                    options.Ui.FontResource = Resource.Font.iProovFont;
                    // The provider returns the certificates as resource ids, which are copied to
                    // an array for the SDK options.
                    options.Network.Certificates = certificateProvider.GetResourceIDs().ToArray();
                    // This is the SDK's network timeout, in seconds.
                    options.Network.TimeoutSecs = 10;

                    ViewModel.BeginScan();

                    IProov.Launch(this, ViewModel.LivenessStreamingUrl, ViewModel.LivenessToken, options);
                }
                catch (Exception exception)
                {
                    // Any exception during setup or launch becomes an error outcome and is passed
                    // on through the start button's command, the same path OnError takes.
                    ViewModel.SetErrorOutcome(FacialVerificationErrorFactory.GetCommonError(exception));
                    ViewModel.StartButton.OnTapped.Execute(null);
                }
            }
        }

        protected override void AttachBindings()
        {
            base.AttachBindings();

            // Progress and message
            Bind(ViewModel.CancelButton, _cancelButton, () => CancelAndUnregisterSDK(), true);
            Bind(ViewModel.ProgressControl, _progressLabel);
            Bind(ViewModel.MessageControl, _messageLabel);
        }

        protected override void OnDestroy()
        {
            // Unregistering here stops the SDK from calling into the view model after the activity
            // is destroyed.
            IProov.UnregisterListener(listener);
            listener = null;
            base.OnDestroy();
        }

        private void CancelAndUnregisterSDK()
        {
            // The listener is detached before the cancel command runs.
            IProov.UnregisterListener(listener);
            ViewModel.CancelButton.OnTapped.Execute(null);
        }

        /// <summary>
        /// The class extends Java.Lang.Object because a C# class must do so to implement a Java
        /// interface such as IProov.IListener and be passed to the SDK.
        /// </summary>
        private class IProovListener : Java.Lang.Object, IProov.IListener
        {
            /// <summary>
            /// Each callback writes directly into the controls of this view model.
            /// </summary>
            private readonly FacialVerificationLivenessViewModel _viewModel;

            public IProovListener(FacialVerificationLivenessViewModel viewModel)
            {
                _viewModel = viewModel;
            }

            #region IProov.IListener
            /// <summary>
            /// Connected and connecting both clear the progress label and show the same message
            /// text.
            /// </summary>
            public void OnConnected()
            {
                _viewModel.ProgressControl.Label = string.Empty;
                _viewModel.MessageControl.Label = "Connecting...";
            }

            public void OnConnecting()
            {
                _viewModel.ProgressControl.Label = string.Empty;
                _viewModel.MessageControl.Label = "Connecting...";
            }

            public void OnCancelled()
            {
                // A cancel raised inside the SDK takes the same path as tapping the cancel button.
                _viewModel.CancelButton.OnTapped.Execute(null);
            }

            public void OnError(IProovException error)
            {
                _viewModel.SetErrorOutcome(FacialVerificationErrorFactory.GetCommonError(error));
                _viewModel.StartButton.OnTapped.Execute(null);
            }

            public void OnFailure(IProov.FailureResult result)
            {
                // Only the result's feedback code is used to choose the failure that is recorded.
                _viewModel.SetFailureOutcome(FacialVerificationFailureFactory.GetCommonFailure(result.FeedbackCode));
                _viewModel.StartButton.OnTapped.Execute(null);
            }

            public void OnProcessing(double progress, string message)
            {
                // The progress value goes to LivenessProgress, and the SDK's message replaces the
                // message label.
                _viewModel.LivenessProgress.Value = progress;
                _viewModel.MessageControl.Label = message;
            }

            public void OnSuccess(IProov.SuccessResult result)
            {
                var ms = new System.IO.MemoryStream();
                // The captured frame is encoded as PNG. PNG is lossless, so the quality argument
                // of 100 has no effect.
                result.Frame.Compress(Android.Graphics.Bitmap.CompressFormat.Png, 100, ms);
                byte[] byteArray = ms.ToArray();

                // The PNG bytes are passed as a Base64 string together with the result token.
                _viewModel.SetSuccessfulOutcome(Convert.ToBase64String(byteArray), result.Token);
                _viewModel.StartButton.OnTapped.Execute(null);
            }
            #endregion
        }
    }
}
