/*
 * Passport details form prefilled from a scan. It hides back and wires submit, help, rescan and
 * cancel. Rescan and cancel hide while the soft keyboard is showing, in addition to the base class
 * hiding Next. Focus requests do nothing until AttachBindings has finished.
 */
using Android.App;
using Android.Content.PM;
using Android.Views;
using pribeRel.Droid.Events.Keyboard;
using pribeRel.Presentation.Contract.Steps.Passport;

namespace pribeRel.Droid.Steps.Passport
{
    [Activity(
        Label = "pribeRel",
        Theme = "@style/pribeRel.Theme",
        WindowSoftInputMode = SoftInput.AdjustResize,
        ScreenOrientation = ScreenOrientation.Portrait)]
    public class OCRPassportDetailsActivity : PassportDetailsActivity<PassportDocumentOCRViewModel>
    {
        /// <summary>
        /// Stays false until the end of AttachBindings, so any Focus call made earlier is dropped.
        /// </summary>
        private bool _focusOnError;

        protected override void OnKeyboardVisibilityChanged(object sender, SoftwareKeyboardEventArgs args)
        {
            base.OnKeyboardVisibilityChanged(sender, args);

            // Each button is shown when the keyboard is hidden and hidden when it is shown.
            ToggleViewVisibility(RescanButton,!args.IsVisible);
            ToggleViewVisibility(CancelButton,!args.IsVisible);
        }

        protected override void AttachBindings()
        {
            base.AttachBindings();

            BackButton.Visibility = ViewStates.Gone;
            Bind(ViewModel.Submit, NextButton, true);
            Bind(ViewModel.Help, HelpButton);
            Bind(ViewModel.ScanAgain, RescanButton, true);
            Bind(ViewModel.Cancel, CancelButton, true);

            // Set after the Bind calls, so any Focus those bindings trigger is still suppressed.
            _focusOnError = true;
        }

        protected override void Focus(View view, bool showKeyboard = true)
        {
            if (!_focusOnError)
            {
                return;
            }

            base.Focus(view, showKeyboard);
        }
    }
}
