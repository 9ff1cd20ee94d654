/*
 * Passport details form for manual entry. After the shared bindings it hides the rescan button,
 * the cancel button and the horizontal gap view, then wires submit, back and help.
 */
using Android.App;
using Android.Content.PM;
using Android.Views;
using pribeRel.Presentation.Contract.Steps.Passport;

namespace pribeRel.Droid.Steps.Passport
{
    [Activity(
        Label = "pribeRel",
        Theme = "@style/pribeRel.Theme",
        WindowSoftInputMode = SoftInput.AdjustResize,
        ScreenOrientation = ScreenOrientation.Portrait)]
    public class CapturePassportDetailsActivity : PassportDetailsActivity<PassportDocumentManualViewModel>
    {
        protected override void AttachBindings()
        {
            base.AttachBindings();
            
            // Gone takes these views out of the layout entirely, so they leave no blank space.
            RescanButton.Visibility = ViewStates.Gone;
            CancelButton.Visibility = ViewStates.Gone;
            ButtonHorizontalGapView.Visibility = ViewStates.Gone;

            Bind(ViewModel.Submit, NextButton, true);
            Bind(ViewModel.Back, BackButton);
            Bind(ViewModel.Help, HelpButton);
        }
    }
}
