/*
 * Registers a portrait, splash-themed activity whose behaviour comes wholly from
 * AlertComponentActivity, with no members of its own.
 */
using Android.App;
using Android.Content.PM;
using pribeRel.Droid.Views.Alert;

namespace pribeRel.Droid.Steps.OCR
{
    [Activity(
        Label = "pribeRel",
        ScreenOrientation = ScreenOrientation.Portrait,
        Theme = "@style/pribeRel.Theme.Splash"
    )]
    public class OCRResultActivity : AlertComponentActivity
    {
    }
}
