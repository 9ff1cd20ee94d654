using Android.App;
using Android.Content.PM;
using Android.Views;

namespace pribeRel.Droid.Steps.OCR
{
    /// <summary>
    /// The Medicare card scan on a virtual device (started by MockMedicareOCRIntroActivity instead of the Orbit Medicare
    /// scanner): shows the text the scanner would hand back, editable, and returns it as the "RESULT" extra. The intro
    /// takes its "CardInfo" object (or the whole text) as an OCRResponseModel: the card number, the name lines, the
    /// individual reference number (IRN of "User 1") and the expiry from CardData, the card colour from AsfCheck.
    /// </summary>
    [Activity(
        Label = "pribeRel",
        Theme = "@style/pribeRel.Theme",
        WindowSoftInputMode = SoftInput.StateHidden,
        ScreenOrientation = ScreenOrientation.Portrait)]
    public class MedicareMockOCRActivity : MockOCRActivity
    {
        /// <summary>
        /// Sample response with StatusCode "200", so the success path runs. The "User 1" entry
        /// carries an IRN key beside its Value. The card colour sits in a separate AsfCheck list,
        /// not in CardData.
        /// </summary>
        protected override string InitialText =>
@"{
  ""CardInfo"": {
    ""StatusCode"": ""200"",
    ""StatusMessage"": ""Success"",
    ""CardData"": [
      { ""Key"": ""MedicareId"", ""Value"": ""2123 45670 1"" },
      { ""Key"": ""User 1"", ""Value"": ""ALEX CITIZEN"", ""IRN"": ""1"" },
      { ""Key"": ""ValidTo"", ""Value"": ""12/2030"" }
    ],
    ""AsfCheck"": [
      { ""Key"": ""CardColour"", ""Value"": ""Green"" }
    ]
  }
}";
    }
}
