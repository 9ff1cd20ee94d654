/*
 * Drives the driver licence scanning step and the two detail screens that follow it.
 * DriverLicenceIntroActivity launches the Orbit OCR SDK and turns its returned JSON into an
 * OCRResponseModel. In every outcome, success or either error, it stores what it received on the
 * view model and then executes PerformScan.OnTapped. CaptureDriverLicenceDetailsActivity is the
 * manual entry form and OCRDriverLicenceDetailsActivity is the form shown after a scan; each
 * specialises the shared details activity through the buttons it shows and the commands it binds.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Views;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Steps.DriverLicence;
using pribeRel.Presentation.Contract.Steps.OCR;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;

namespace pribeRel.Droid.Steps.DriverLicence
{
    [Activity(Label = "pribeRel", Theme = "@style/pribeRel.Theme", ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustResize)]
    public class DriverLicenceIntroActivity : OCRStepActivity<DriverLicenceOCRIntroViewModel>
    {
        protected override void OnViewModelLoaded()
        {
            base.OnViewModelLoaded();

            // With only one intro page the indicator dots carry no information, so they are
            // hidden.
            if (ViewModel.Pages.Count() == 1)
            {
                PageIndicator.Visibility = ViewStates.Gone;
            }
        }

        protected override void AttachBindings()
        {
            base.AttachBindings();
        }

        protected override void NavigateToDetailsPage(OCRResponseModel ocrObject)
        {
            // CardData is replaced only when the scan produced it, so a null response or null card
            // data keeps whatever the view model already held.
            if (ocrObject != null)
            {
                if (ocrObject.CardData != null)
                {
                    ViewModel.CardData = ocrObject.CardData;
                }
            }

            // The same command runs for success and for both error paths; which outcome occurred
            // is carried only by the fields set just before the call.
            ViewModel.PerformScan.OnTapped.Execute(null);
        }

        protected override void NavigateToErrorPage(Exception exception)
        {
            ViewModel.Error = exception;
            ViewModel.PerformScan.OnTapped.Execute(null);
        }

        protected override void NavigateToErrorPage(OCRErrorCode resultCode)
        {
            ViewModel.ResultCode = resultCode;
            ViewModel.PerformScan.OnTapped.Execute(null);
        }

        protected override void LaunchOCRSDK()
        {
            var orbit = new Com.Galredex.Orbitsdk.OrbitSDK(this);

            // Sets blank overlay labels and a visible close button, hides the manual entry and
            // camera switch buttons, and turns off expiry date validation.
            Com.Galredex.Orbitsdk.CContext.OverlayHeaderLabelText = "";
            Com.Galredex.Orbitsdk.CContext.OverlaySubLabelText = "";
            Com.Galredex.Orbitsdk.CContext.CloseButton.ButtonVisible = true;
            Com.Galredex.Orbitsdk.CContext.ManualEntryButton.ButtonVisible = false;
            Com.Galredex.Orbitsdk.CContext.CameraSwitchButton.ButtonVisible = false;
            Com.Galredex.Orbitsdk.CContext.ExpiryDateValidation = new Java.Lang.Boolean(false);

            // MockDriverLicenceIntroActivity starts its mock with the same request code, 100.
            orbit.Start("AUS_AUTO_DRIVERLICENCE", 100);
        }

        protected override OCRResponseModel DeserialiseResponseFromData(Intent data)
        {
            // The SDK returns its result as a parcelable under the RESULT key; a missing extra
            // gives null, which is handled below.
            var result = (Com.Galredex.Orbitsdk.ScanIDOCRResult)data.GetParcelableExtra("RESULT");

            // Uses the CardInfo object when present and the whole result otherwise. For example,
            // {"CardInfo":{...}} yields just the inner object, while a flat object passes through
            // unchanged. A null result becomes an empty string rather than JSON, and JObject.Parse
            // throws if ResultString is not a JSON object.
            string parsedString = result == null
                ? string.Empty
                : JsonConvert.SerializeObject(
                    JObject.Parse(result.ResultString)["CardInfo"] ??
                    JObject.Parse(result.ResultString));

            return JsonConvert.DeserializeObject<OCRResponseModel>(parsedString);
        }
    }

    [Activity(Label = "pribeRel", Theme = "@style/pribeRel.Theme", ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustResize)]
    public class CaptureDriverLicenceDetailsActivity : DriverLicenceDetailsActivity<DriverLicenceDocumentManualViewModel>
    {
        protected override void AttachBindings()
        {
            base.AttachBindings();

            // Manual entry has no scan to repeat or cancel, so those buttons and the gap between
            // them are removed.
            RescanButton.Visibility = ViewStates.Gone;
            CancelButton.Visibility = ViewStates.Gone;
            ButtonHorizontalGapView.Visibility = ViewStates.Gone;

            Bind(ViewModel.Submit, NextButton, true);
            Bind(ViewModel.Help, HelpButton);
            Bind(ViewModel.Back, BackButton);
        }
    }

    [Activity(Label = "pribeRel", Theme = "@style/pribeRel.Theme", ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustResize)]
    public class OCRDriverLicenceDetailsActivity : DriverLicenceDetailsActivity<DriverLicenceDocumentOCRViewModel>
    {
        /// <summary>
        /// Stays false until AttachBindings has finished, so focus requests made while the bindings
        /// are being set up are ignored.
        /// </summary>
        private bool _focusOnError = false;

        protected override void OnKeyboardVisibilityChanged(object sender, Events.Keyboard.SoftwareKeyboardEventArgs args)
        {
            base.OnKeyboardVisibilityChanged(sender, args);

            // Adds the rescan and cancel buttons to the Next button, which the base already hides
            // while the keyboard is shown.
            ToggleViewVisibility(RescanButton, !args.IsVisible);
            ToggleViewVisibility(CancelButton, !args.IsVisible);
        }

        protected override void AttachBindings()
        {
            base.AttachBindings();

            // The back button is not shown on the post-scan form, and no command is bound to it
            // here.
            BackButton.Visibility = ViewStates.Gone;

            Bind(ViewModel.Submit, NextButton, true);
            Bind(ViewModel.Help, HelpButton);
            Bind(ViewModel.ScanAgain, RescanButton, true);
            Bind(ViewModel.Cancel, CancelButton, true);

            _focusOnError = true;
        }

        protected override void Focus(View view, bool showKeyboard = true)
        {
            // Skips focusing, and with it showing the keyboard, until the bindings are attached.
            if (!_focusOnError)
            {
                return;
            }

            base.Focus(view, showKeyboard);
        }
    }
}
