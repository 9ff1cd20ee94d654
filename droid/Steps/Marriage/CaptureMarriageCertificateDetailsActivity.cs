/*
 * Binds the submit, help, back, cancel and save-for-later commands of a manual marriage
 * certificate step to buttons supplied by the base activity.
 */
using Android.App;
using Android.Views;
using pribeRel.Presentation.Contract.Steps.Linking.Document;

namespace pribeRel.Droid.Steps.Marriage
{
    [Activity(Label = "pribeRel",
              Theme = "@style/pribeRel.Theme",
              WindowSoftInputMode = SoftInput.AdjustResize,
            ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class CaptureMarriageCertificateDetailsActivity 
        : MarriageCertificateDetailsActivity<MarriageCertificateDocumentManualViewModel>
    {
        protected override void AttachBindings()
        {
            // Base bindings run first. The buttons used below are base-class members, and the base
            // must already have set them, or Bind receives null.
            base.AttachBindings();

            Bind(ViewModel.Submit, _nextButton, true);
            Bind(ViewModel.Help, _helpButton);
            Bind(ViewModel.Back, BackButton);
            Bind(ViewModel.Cancel, _cancelButton, true);
            Bind(ViewModel.SaveForLater, _saveForLaterButton, true);
        }
    }
}
