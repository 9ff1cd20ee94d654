/*
 * Starts the passport MRZ scanner and turns its outcome into view-model state. On success, DocData
 * key/value pairs are copied into CardData. On failure, the exception or error code is stored
 * instead. Every path then executes the PerformScan tapped command to move on. The scanner starts
 * under request code 100, and its result comes back as a parcelable whose ResultString is JSON for
 * OCRResponseModel.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Views;
using AndroidX.Lifecycle;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Steps.OCR;
using pribeRel.Presentation.Contract.Steps.Passport;
using Com.Galredex.Orbit.Mrz;
using Newtonsoft.Json;
using Android.Content.PM;

namespace pribeRel.Droid.Steps.Passport
{
    [Activity(
        Label = "pribeRel",
        Theme = "@style/pribeRel.Theme",
        WindowSoftInputMode = SoftInput.AdjustResize,
        ScreenOrientation = ScreenOrientation.Portrait)]
    public class PassportOCRIntroActivity : OCRStepActivity<PassportOCRIntroViewModel>
    {
        protected override void OnViewModelLoaded()
        {
            base.OnViewModelLoaded();
        }

        protected override void AttachBindings()
        {
            base.AttachBindings();
        }

        protected override void NavigateToDetailsPage(OCRResponseModel ocrObject)
        {
            // If the response or its DocData is null, CardData keeps its previous value and the
            // command still runs.
            if (ocrObject?.DocData != null)
            {
                ViewModel.CardData = ocrObject.DocData.Select(item => new CardData
                {
                    Key = item.Key,
                    Value = item.Value
                }).ToList();
            }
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
            // Scanner set to return a result, with empty overlay labels, a visible close button, a
            // hidden camera switch button, a hidden brandmark and the expiry date check turned
            // off.
            OrbitMrzSDK mOrbitMrzSDK = new OrbitMrzSDK(this)
            {
                ScanMode = ScanMode.RESULT,
                OverlayHeaderLabelText = "",
                OverlaySubLabelText = "",
                CloseButton = { ButtonVisible = true },
                HideBrandmark = true,
                CameraSwitchButton = { ButtonVisible = false },
                CheckExpiryDateValid = false
            };
            mOrbitMrzSDK.Start(100);
        }

        protected override OCRResponseModel DeserialiseResponseFromData(Intent data)
        {
            // The cast throws if the extra is another parcelable type. A missing extra gives null,
            // and reading ResultString then throws.
            var mrzResult = (MRZOCRResult) data.GetParcelableExtra("RESULT");
            return JsonConvert.DeserializeObject<OCRResponseModel>(mrzResult.ResultString);
        }
    }
}
