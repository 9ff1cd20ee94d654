/*
 * Replaces the OCR SDK with a local mock activity in the driver licence intro step and leaves the
 * rest of the intro flow unchanged. The mock is started with the same request code, and its RESULT
 * extra is read as a plain JSON string. That string is then unwrapped from CardInfo in the same
 * way as the real SDK result.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Views;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Steps.OCR;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace pribeRel.Droid.Steps.DriverLicence
{
    [Activity(Label = "pribeRel", Theme = "@style/pribeRel.Theme", ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustResize)]
    public class MockDriverLicenceIntroActivity : DriverLicenceIntroActivity
    {
        protected override void LaunchOCRSDK()
        {
            Intent intent = new Intent(this, typeof(Steps.OCR.DriverLicenceMockOCRActivity));
            StartActivityForResult(intent, 100);
        }

        protected override OCRResponseModel DeserialiseResponseFromData(Intent data)
        {
            // Reads a string extra instead of the SDK's parcelable; a missing extra gives null,
            // which becomes an empty string below.
            string result = data.GetStringExtra("RESULT");

            string parsedString = result == null
                ? string.Empty
                : JsonConvert.SerializeObject(
                    JObject.Parse(result)["CardInfo"] ??
                    JObject.Parse(result));

            return JsonConvert.DeserializeObject<OCRResponseModel>(parsedString);
        }
    }
}
