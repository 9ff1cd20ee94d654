/*
 * Shows the review screen for a Medicare card read by OCR. The activity filters the view model's
 * inputs, binds the title bar, banner and action buttons, and builds an adapter that turns each
 * input into a numbered view type and then into a cell. GetItemViewType and OnCreateViewHolder
 * must agree on those numbers. Inputs the adapter does not recognise go to the base adapter in
 * both steps. The date of birth is editable here, so its cell also receives the activity as a date
 * picker host.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using pribeRel.Droid.Steps.OCRReview;
using pribeRel.Droid.Views.ActionTable.Cell.OCRReview;
using pribeRel.Presentation.Contract.Inputs;
using pribeRel.Presentation.Contract.Steps.Medicare;
using AndroidX.RecyclerView.Widget;
using Android.Content.PM;
using Android.Views;

namespace pribeRel.Droid.Steps.Medicare
{
    [Activity(
        Label = "pribeRel",
        Theme = "@style/pribeRel.Theme",
        WindowSoftInputMode = SoftInput.AdjustResize,
        ScreenOrientation = ScreenOrientation.Portrait)]
    public class OCRReviewMedicareActivity : OCRReviewActivity<MedicareDocumentReviewViewModel>
    {
        public override string NavigationBarTitle => ViewModel.Title;

        /// <summary>
        /// Keeps every input except a NameInput whose Value is null, empty or whitespace. For
        /// example, a NameInput with Value "  " is dropped, while inputs of any other type pass
        /// whatever their value.
        /// </summary>
        public override IEnumerable<IInput> Inputs => ViewModel.Inputs.Where(input => !(input is NameInput) || !string.IsNullOrWhiteSpace(((NameInput)input).Value));

        /// <summary>
        /// Passed to the adapter in LoadViewAdapter along with the filtered inputs.
        /// </summary>
        public override bool DateOfBirthEditable => true;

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
            // Inputs here is the deferred Where sequence from the property above, so enumerating
            // it reads ViewModel.Inputs again at that time.
            return new MedicareOCRReviewCellViewAdapter(this,
                Inputs,
                DateOfBirthEditable);
        }
    }

    public class MedicareOCRReviewCellViewAdapter : OCRReviewCellViewAdapter
    {
        /// <summary>
        /// These numbers share one space with whatever base.GetItemViewType returns.
        /// OnCreateViewHolder checks them before deferring, so a base type equal to any of 3 to 9
        /// would get a Medicare cell instead.
        /// </summary>
        protected const int CardNumberViewType = 3;
        protected const int NameViewType = 4;
        protected const int IndividualReferencenumberViewType = 5;
        protected const int ColourViewType = 6;
        protected const int ExpiryDateViewType = 7;
        protected const int EditableDateOfBirthViewType = 8;
        protected const int ConsentViewType = 9;

        public MedicareOCRReviewCellViewAdapter(Android.Content.Context context, IEnumerable<IInput> inputs, bool dobEditable) : base(context, inputs, dobEditable) { }

        public override int GetItemViewType(int position)
        {
            // ElementAt walks the sequence from the start when it has no index. Cases are tested
            // in order, so an input matching two listed types gets the earlier one.
            switch (Inputs.ElementAt(position))
            {
                case MedicareCardNumberInput _:
                    return CardNumberViewType;
                case MedicareCardNameInput _:
                    return NameViewType;
                case MedicareCardIrnInput _:
                    return IndividualReferencenumberViewType;
                case MedicareCardTypeInput _:
                    return ColourViewType;
                case MedicareCardExpiryDateInput _:
                    return ExpiryDateViewType;
                case BirthDateInput _:
                    return EditableDateOfBirthViewType;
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
                case CardNumberViewType:
                    // Each cast throws InvalidCastException if Context does not implement
                    // IStepActivity.
                    return new CardNumberTitledLabelViewCell((IStepActivity)Context, parent);
                case NameViewType:
                    return new NameTitledLabelViewCell((IStepActivity)Context, parent);
                case IndividualReferencenumberViewType:
                    return new IndividualReferenceNumberTitledLabelViewCell((IStepActivity)Context, parent);
                case ColourViewType:
                    return new CardTypeTitledLabelViewCell((IStepActivity)Context, parent);
                case ExpiryDateViewType:
                    return new ExpiryDateTitledLabelViewCell((IStepActivity)Context, parent);
                case EditableDateOfBirthViewType:
                    // With as, Context becomes null instead of throwing when it does not implement
                    // IDatePickerActivity. The cell then gets no date picker host.
                    return new DateOfBirthOCRReviewViewCell((IStepActivity)Context, Context as IDatePickerActivity, parent);
                case ConsentViewType:
                    return new ConsentOCRReviewViewCell((IStepActivity)Context, parent);
                default:
                    return base.OnCreateViewHolder(parent, viewType);
            }
        }
    }
}
