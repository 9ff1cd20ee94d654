/*
 * Shows an editable text box whose contents are returned to the calling activity under the extra
 * key "RESULT". Submit returns Result.Ok and back returns Result.Canceled. Subclasses supply the
 * starting text through InitialText. The layout is rebuilt on every resume and keeps whatever text
 * the box held before. The other buttons clear the box or fill it from the clipboard.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using AndroidX.AppCompat.App;
using Android.Util;
using Android.Views;
using Android.Widget;
using pribeRel.Application;

namespace pribeRel.Droid.Steps.OCR
{
    public abstract class MockOCRActivity : AppCompatActivity
    {
        protected abstract string InitialText { get; }

        protected ImageButton BackButton { get; set; }
        protected Button SubmitOCRButton { get; set; }
        protected Button ClearOCRButton { get; set; }
        protected Button PasteOCRButton { get; set; }
        protected EditText OCRPayloadText { get; set; }

        protected override void OnResume()
        {
            SupportActionBar.SetDisplayShowCustomEnabled(true);
            SupportActionBar.SetCustomView(Resource.Layout.LayoutActionBarCenterClose);
            SupportActionBar.SetDisplayShowHomeEnabled(false);

            ChangeNavigationThemeToLight();

            // The old text is read before SetContentView replaces the views. On the first resume
            // the field is still null, so InitialText is used, while later resumes keep the user's
            // edits.
            var previousText = OCRPayloadText?.Text;
            SetContentView(Resource.Layout.MockOCR);

            var title = FindViewById<TextView>(Resource.Id.action_title);
            BackButton = FindViewById<ImageButton>(Resource.Id.back_navigation_button);
            SubmitOCRButton = FindViewById<Button>(Resource.Id.button_action);
            ClearOCRButton = FindViewById<Button>(Resource.Id.clear_ocr_button);
            PasteOCRButton = FindViewById<Button>(Resource.Id.paste_ocr_button);
            OCRPayloadText = FindViewById<EditText>(Resource.Id.ocr_payload);

            title.Text = "OCR Mock";
            SubmitOCRButton.Text = "Submit";
            ClearOCRButton.Text = "Clear";
            PasteOCRButton.Text = "Paste";
            OCRPayloadText.Text = previousText ?? InitialText;

            // Handlers go onto the views just inflated, so each resume subscribes fresh view
            // instances instead of adding a second handler to an existing button.
            SubmitOCRButton.Click += NextButton_Clicked;
            ClearOCRButton.Click += ClearButton_Clicked;
            PasteOCRButton.Click += PasteButton_Clicked;
            BackButton.Click += BackButton_Clicked;

            base.OnResume();
        }

        private void NextButton_Clicked(object sender, EventArgs e)
        {
            Intent returnIntent = new Intent();
            returnIntent.PutExtra("RESULT", OCRPayloadText.Text);
            SetResult(Result.Ok, returnIntent);

            Finish();
        }

        private void ClearButton_Clicked(object sender, EventArgs e)
        {
            OCRPayloadText.Text = String.Empty;
        }

        private void PasteButton_Clicked(object sender, EventArgs e)
        {
            var clipboard = GetSystemService(ClipboardService) as ClipboardManager;
            // Takes the text of the clipboard's first item. A missing clipboard service, clip,
            // item or text all leave an empty field rather than null.
            OCRPayloadText.Text = clipboard?.PrimaryClip?.GetItemAt(0)?.Text ?? String.Empty;
        }

        private void BackButton_Clicked(object sender, EventArgs e)
        {
            // Back still returns the current text, but with Result.Canceled so the caller can tell
            // it apart from a submit.
            Intent returnIntent = new Intent();
            returnIntent.PutExtra("RESULT", OCRPayloadText.Text);
            SetResult(Result.Canceled, returnIntent);

            Finish();
        }

        private void ChangeNavigationThemeToLight()
        {
            // The window must draw the system bar backgrounds for the light navigation bar flag to
            // take effect. The flag is OR-ed into the existing visibility flags so that any flags
            // already set are kept.
            Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
            var flags = (int)Window.DecorView.SystemUiVisibility;
            flags |= (int)SystemUiFlags.LightNavigationBar;
            Window.DecorView.SystemUiVisibility = (StatusBarVisibility)flags;
        }
    }
}
