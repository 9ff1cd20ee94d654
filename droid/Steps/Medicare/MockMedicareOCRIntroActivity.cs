/*
 * Test variant that opens MedicareMockOCRActivity instead of the SDK, reads its result as a JSON
 * string and unwraps CardInfo the same way as the parent class.
 */
using Android.Content;
using Android.Content.PM;
using AndroidX.ViewPager.Widget;
using pribeRel.Droid.Steps.OCR;
using pribeRel.Presentation.Contract;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace pribeRel.Droid.Steps.Medicare
{
	[Android.App.Activity(Label = "pribeRel", Theme = "@style/pribeRel.Theme", WindowSoftInputMode = Android.Views.SoftInput.StateHidden, ScreenOrientation = ScreenOrientation.Portrait)]
	public class MockMedicareOCRIntroActivity : MedicareOCRIntroActivity
	{
		protected override void LaunchOCRSDK()
		{
			var intent = new Intent(this, typeof(MedicareMockOCRActivity));
			StartActivityForResult(intent, 100);
		}

		protected override OCRResponseModel? DeserialiseResponseFromData(Intent data)
		{
			var response = data.GetStringExtra("RESULT");

			// A missing RESULT string returns null instead of reaching JObject.Parse.
			if (response is null)
			{
				return default;
			}

			var jsonString = JObject.Parse(response);
			var cardInfoToken = jsonString["CardInfo"] ?? jsonString;
			var responseString = JsonConvert.SerializeObject(cardInfoToken);
			
			return JsonConvert.DeserializeObject<OCRResponseModel>(responseString);
		}
	}
}
