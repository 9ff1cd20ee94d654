/*
 * Swaps the real passport scanner for PassportMockOCRActivity. That activity is started for a
 * result, and its reply is read as a JSON string in the "RESULT" extra and deserialised into
 * OCRResponseModel.
 */
using pribeRel.Droid.Steps.OCR;
using pribeRel.Presentation.Contract;
using Android.App;
using Android.Content;
using Newtonsoft.Json;
using Android.Content.PM;

namespace pribeRel.Droid.Steps.Passport
{
    [Activity(
        Label = "pribeRel",
        Theme = "@style/pribeRel.Theme",
        WindowSoftInputMode = Android.Views.SoftInput.AdjustResize,
        ScreenOrientation = ScreenOrientation.Portrait)]
    public class MockPassportOCRIntroActivity : PassportOCRIntroActivity
    {
        protected override void LaunchOCRSDK()
        {
            var intent = new Intent(this, typeof(PassportMockOCRActivity));
            // Uses request code 100, the same code the real scanner start in the parent class
            // uses.
            StartActivityForResult(intent, 100);
        }

        protected override OCRResponseModel DeserialiseResponseFromData(Intent data)
        {
            return JsonConvert.DeserializeObject<OCRResponseModel>(data.GetStringExtra("RESULT")); ;
        }
    }
}
