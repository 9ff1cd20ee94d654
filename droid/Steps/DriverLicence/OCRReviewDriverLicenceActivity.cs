/*
 * Driver licence version of the OCR review screen. It gives the review base the view model's title
 * and inputs, binds the screen bar, the banner and the five action buttons to their commands, and
 * supplies a driver licence cell adapter. Date of birth is reported as not editable, and the same
 * flag is passed into the adapter.
 */
using Android.App;
using Android.Content.PM;
using Android.Views;
using pribeRel.Droid.Steps.OCRReview;
using pribeRel.Presentation.Contract.Inputs;
using pribeRel.Presentation.Contract.Steps.DriverLicence;
using System.Collections.Generic;

namespace pribeRel.Droid.Steps.DriverLicence
{
    [Activity(Label = "pribeRel", Theme = "@style/pribeRel.Theme", ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustResize)]
    public class OCRReviewDriverLicenceActivity : OCRReviewActivity<DriverLicenceDocumentReviewViewModel>
    {
        public override string NavigationBarTitle => ViewModel.Title;

        public override IEnumerable<IInput> Inputs => ViewModel.Inputs;

        public override bool DateOfBirthEditable => false;

        protected override void AttachBindings()
        {
            base.AttachBindings();

            Bind(ViewModel.ScreenBar, ActionTitle, ScreenTitle);
            Bind(ViewModel.PageBanner, InformationIcon, Information);

            Bind(ViewModel.Back, BackButton);
            Bind(ViewModel.Edit, EditButton, true);
            Bind(ViewModel.ScanAgain, RescanButton, true);
            Bind(ViewModel.Submit, SubmitButton, true);
            Bind(ViewModel.Cancel, CancelButton, true);
        }

        /// <summary>
        /// Inputs and DateOfBirthEditable are read when this method runs, so the view model must
        /// already be loaded at that point.
        /// </summary>
        protected override OCRReviewCellViewAdapter LoadViewAdapter()
        {
            return new DriversLicenceOCRReviewCellViewAdapter(this, Inputs, DateOfBirthEditable);
        }
    }
}
