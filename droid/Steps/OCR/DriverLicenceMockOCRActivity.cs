using Android.App;
using Android.Content.PM;
using Android.Views;

namespace pribeRel.Droid.Steps.OCR
{
    /// <summary>
    /// The driver licence scan on a virtual device (started by MockDriverLicenceIntroActivity instead of the Orbit
    /// scanner): shows the text the scanner would hand back, editable, and returns it as the "RESULT" extra. The intro
    /// takes its "CardInfo" object (or the whole text) as an OCRResponseModel and reads the licence's fields from CardData.
    /// </summary>
    [Activity(
        Label = "pribeRel",
        Theme = "@style/pribeRel.Theme",
        WindowSoftInputMode = SoftInput.AdjustResize,
        ScreenOrientation = ScreenOrientation.Portrait)]
    public class DriverLicenceMockOCRActivity : MockOCRActivity
    {
        /// <summary>
        /// Sample scanner response in a CardInfo wrapper. StatusCode "200" takes OCRStepActivity's
        /// success path to the details page. CardData holds the licence fields as key/value pairs,
        /// with an empty MiddleName.
        /// </summary>
        protected override string InitialText =>
@"{
  ""CardInfo"": {
    ""StatusCode"": ""200"",
    ""StatusMessage"": ""Success"",
    ""CardData"": [
      { ""Key"": ""CardType"", ""Value"": ""AUS_NSW_DRIVERLICENCE"" },
      { ""Key"": ""LicenceNumber"", ""Value"": ""12345678"" },
      { ""Key"": ""FirstName"", ""Value"": ""Alex"" },
      { ""Key"": ""MiddleName"", ""Value"": """" },
      { ""Key"": ""LastName"", ""Value"": ""Citizen"" },
      { ""Key"": ""DOB"", ""Value"": ""01/01/1990"" },
      { ""Key"": ""State"", ""Value"": ""NSW"" }
    ]
  }
}";
    }
}
