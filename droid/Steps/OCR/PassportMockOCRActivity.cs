using Android.App;
using Android.Content.PM;
using Android.Views;

namespace pribeRel.Droid.Steps.OCR
{
    /// <summary>
    /// The passport scan on a virtual device (started by MockPassportOCRIntroActivity instead of the MRZ reader):
    /// shows the text the reader would hand back, editable, and returns it as the "RESULT" extra. The intro
    /// deserialises it straight into an OCRResponseModel and reads the passport's fields from DocData.
    /// </summary>
    [Activity(
        Label = "pribeRel",
        Theme = "@style/pribeRel.Theme",
        WindowSoftInputMode = SoftInput.AdjustResize,
        ScreenOrientation = ScreenOrientation.Portrait)]
    public class PassportMockOCRActivity : MockOCRActivity
    {
        /// <summary>
        /// Unlike the card samples, there is no CardInfo wrapper: the status and DocData sit at the
        /// top level. StatusCode "200" drives the success path; MiddleName is the literal "N/A",
        /// not empty.
        /// </summary>
        protected override string InitialText =>
@"{
  ""StatusCode"": ""200"",
  ""StatusMessage"": ""Success"",
  ""DocData"": [
    { ""Key"": ""DocumentNumber"", ""Value"": ""PA1234567"" },
    { ""Key"": ""FirstName"", ""Value"": ""Alex"" },
    { ""Key"": ""MiddleName"", ""Value"": ""N/A"" },
    { ""Key"": ""LastName"", ""Value"": ""Citizen"" },
    { ""Key"": ""DateOfBirth"", ""Value"": ""01/01/1990"" },
    { ""Key"": ""Sex"", ""Value"": ""M"" }
  ]
}";
    }
}
