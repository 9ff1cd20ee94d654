/*
 * Shows the passport review screen after OCR. The activity passes all view-model inputs
 * unfiltered, binds the title bar, banner and action buttons, and builds an adapter that maps
 * input types to view type numbers and then to cells. GetItemViewType and OnCreateViewHolder must
 * use the same numbers, and unknown inputs fall through to the base adapter in both. The date of
 * birth is read-only here: the flag is false, and the birth date cell is a plain titled label with
 * no date picker host.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using AndroidX.RecyclerView.Widget;
using pribeRel.Droid.Steps.OCRReview;
using pribeRel.Droid.Views.ActionTable.Cell.OCRReview;
using pribeRel.Presentation.Contract.Inputs;
using pribeRel.Presentation.Contract.Steps.Passport;
using Android.Content.PM;
using Android.Views;

namespace pribeRel.Droid.Steps.Passport
{
    [Activity(
        Label = "pribeRel",
        Theme = "@style/pribeRel.Theme",
        WindowSoftInputMode = SoftInput.AdjustResize,
        ScreenOrientation = ScreenOrientation.Portrait)]
    public class OCRReviewPassportActivity : OCRReviewActivity<PassportDocumentReviewViewModel>
    {
        public override string NavigationBarTitle => ViewModel.Title;
        /// <summary>
        /// Unfiltered, so inputs with blank values are still listed.
        /// </summary>
        public override IEnumerable<IInput> Inputs => ViewModel.Inputs;
        /// <summary>
        /// Reaches the base adapter through LoadViewAdapter. The birth date cell chosen below is a
        /// label whatever this value is.
        /// </summary>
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

        protected override OCRReviewCellViewAdapter LoadViewAdapter()
        {
            return new PassportOCRReviewCellViewAdapter(this, 
                Inputs, 
                DateOfBirthEditable);
        }
    }

    public class PassportOCRReviewCellViewAdapter : OCRReviewCellViewAdapter
    {
        /// <summary>
        /// These numbers share one space with base.GetItemViewType results. Because they are
        /// checked first in OnCreateViewHolder, a base type of 3 to 8 would get a passport cell.
        /// </summary>
        protected const int PassportNumberViewType = 3;
        protected const int GivenNamesViewType = 4;
        protected const int FamilyNameViewType = 5;
        protected const int DateOfBirthViewType = 6;
        protected const int SexViewType = 7;
        protected const int ConsentViewType = 8;

        public PassportOCRReviewCellViewAdapter(Android.Content.Context context, IEnumerable<IInput> inputs, bool dobEditable) : base(context, inputs, dobEditable) { }

        public override int GetItemViewType(int position)
        {
            // Cases are tested top to bottom, and the first type match wins.
            switch (Inputs.ElementAt(position))
            {
                case PassportDocumentNumberInput _:
                    return PassportNumberViewType;
                case PassportGivenNameInput _:
                    return GivenNamesViewType;
                case PassportFamilyNameInput _:
                    return FamilyNameViewType;
                case BirthDateInput _:
                    return DateOfBirthViewType;
                case GenderInput _:
                    return SexViewType;
                case ConsentInput _:
                    return ConsentViewType;
                default:
                    return base.GetItemViewType(position);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            switch (viewType)
            {
                case PassportNumberViewType:
                    // Each cast throws InvalidCastException if Context is not an IStepActivity.
                    return new PassportNumberTitledLabelViewCell((IStepActivity)Context, parent);
                case GivenNamesViewType:
                    return new GivenNamesTitledLabelViewCell((IStepActivity)Context, parent);
                case FamilyNameViewType:
                    return new FamilyNameTitledLabelViewCell((IStepActivity)Context, parent);
                case DateOfBirthViewType:
                    // A label cell, unlike the editable birth date cell, takes no date picker
                    // activity.
                    return new DateOfBirthTitledLabelViewCell((IStepActivity)Context, parent);
                case SexViewType:
                    return new GenderTitledLabelViewCell((IStepActivity)Context, parent);
                case ConsentViewType:
                    return new ConsentOCRReviewViewCell((IStepActivity)Context, parent);
                default:
                    return base.OnCreateViewHolder(parent, viewType);
            }
        }
    }
}
