/*
 * Medicare OCR intro step that starts the card-scanning SDK, turns its result into an
 * OCRResponseModel and hands either the card data or the failure to the view model. Each outcome
 * sets view-model state first and then runs PerformScan.OnTapped, so the command sees the new
 * values.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Views;
using AndroidX.Fragment.App;
using AndroidX.ViewPager.Widget;
using Com.Galredex.Orbitmedicare;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Steps.Medicare;
using pribeRel.Presentation.Contract.Steps.MedicareCard;
using pribeRel.Presentation.Contract.Steps.OCR;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Object = Java.Lang.Object;


namespace pribeRel.Droid.Steps.Medicare
{
	[Activity(Label = "pribeRel", Theme = "@style/pribeRel.Theme", WindowSoftInputMode = SoftInput.StateHidden, ScreenOrientation = ScreenOrientation.Portrait)]
	public class MedicareOCRIntroActivity : OCRStepActivity<MedicareOcrIntroViewModel>
	{
		protected override void OnViewModelLoaded()
		{
			base.OnViewModelLoaded();
		}

		protected override void AttachBindings()
		{
			base.AttachBindings();
		}

		protected override void NavigateToDetailsPage(OCRResponseModel? ocrObject)
		{
            // Card data and AsfCheck are copied only when the response and its CardData are both
            // non-null; otherwise the command runs with whatever the view model already holds.
            if (ocrObject != null && ocrObject.CardData != null)
            {
                ViewModel.AsfCheck = ocrObject.AsfCheck;
                ViewModel.CardData = ocrObject.CardData;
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
			OrbitMedicareSDK sdk = new OrbitMedicareSDK(this);
			CContext.OverlayHeaderLabelText = "";
			CContext.OverlaySubLabelText = "";
			CContext.CloseButton.ButtonVisible = true;
			CContext.ManualEntryButton.ButtonVisible = false;
			CContext.CameraSwitchButton.ButtonVisible = false;
			CContext.ExpiryDateValidation = new Java.Lang.Boolean(false);

			// Request code 100 is the same code the mock subclass passes to
			// StartActivityForResult.
			sdk.Start(100);
		}

		protected override OCRResponseModel? DeserialiseResponseFromData(Intent data)
		{
			// Only a MedicareOCRResult parcelable is read; any other extra yields null.
			if (data.GetParcelableExtra("RESULT") is MedicareOCRResult medicareOcrResult)
			{
				var jsonString = JObject.Parse(medicareOcrResult.ResultString);
				// Card fields may sit under a CardInfo property or at the top level, and the
				// indexer returns null when CardInfo is absent. For example, {"CardInfo":{…}}
				// yields the inner object, while a flat object is used as it is.
				var cardInfoToken = jsonString["CardInfo"] ?? jsonString;
				var responseString = JsonConvert.SerializeObject(cardInfoToken);

				return JsonConvert.DeserializeObject<OCRResponseModel>(responseString);
			}

			return default;
		}
	}
}
