/*
 * Maps each review input to a row layout in a RecyclerView and builds the matching view holder.
 * GetItemViewType picks a view-type number from the runtime type of the input at a position.
 * OnCreateViewHolder turns that number back into a titled-label or consent cell. The two switches
 * must stay in step, because a number returned by the first but missing from the second makes
 * OnCreateViewHolder throw.
 */
using Android.Content;
using System.Collections.Generic;
using pribeRel.Presentation.Contract.Inputs;
using System.Linq;
using AndroidX.RecyclerView.Widget;
using pribeRel.Droid.Views.ActionTable.Cell.OCRReview;
using Android.Views;
using pribeRel.Droid.Steps.OCRReview;

namespace pribeRel.Droid.Steps.DriverLicence
{
    public class DriversLicenceOCRReviewCellViewAdapter : OCRReviewCellViewAdapter
    {
		/// <summary>
		/// A new licence field needs a constant here, a case in GetItemViewType and a case in
		/// OnCreateViewHolder.
		/// </summary>
		protected const int LicenceNumberViewType = 3;
		protected const int GivenNameViewType = 4;
		protected const int MiddleNameViewType = 5;
		protected const int FamilyNameViewType = 6;
		protected const int DateOfBirthViewType = 7;
		protected const int StateViewType = 8;
		protected const int ConsentViewType = 9;

        public DriversLicenceOCRReviewCellViewAdapter(Context context, IEnumerable<IInput> inputs, bool dobEditable) : base(context, inputs, dobEditable) { }

        public override int GetItemViewType(int position)
        {
            // ElementAt walks the sequence from the start when Inputs is not an indexed list, so
            // each lookup can cost time in proportion to position.
            var input = Inputs.ElementAt(position);

            // Type patterns are tested top to bottom and the first match wins; input types not
            // listed are left to the base class.
            switch (input)
            {
				case DriverLicenceDocumentNumberInput _:
					return LicenceNumberViewType;
				case DriverLicenceGivenNameInput _:
					return GivenNameViewType;
				case DriverLicenceMiddleNameInput _:
					return MiddleNameViewType;
				case DriverLicenceFamilyNameInput _:
					return FamilyNameViewType;
				case BirthDateInput _:
					return DateOfBirthViewType;
				case DriverLicenceStateInput _:
					return StateViewType;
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
				case LicenceNumberViewType:
					// Each cell gets the adapter's Context cast to IStepActivity, so an adapter
					// built with any other kind of Context fails here with InvalidCastException.
					return new LicenceNumberTitledLabelViewCell((IStepActivity)Context, parent);
				case GivenNameViewType:
					return new GivenNameTitledLabelViewCell((IStepActivity)Context, parent);
				case MiddleNameViewType:
					return new MiddleNameTitledLabelViewCell((IStepActivity)Context, parent);
				case FamilyNameViewType:
					return new FamilyNameTitledLabelViewCell((IStepActivity)Context, parent);
				case DateOfBirthViewType:
					return new DateOfBirthTitledLabelViewCell((IStepActivity)Context, parent);
				case StateViewType:
					return new StateTitledLabelViewCell((IStepActivity)Context, parent);
				case ConsentViewType:
					return new ConsentOCRReviewViewCell((IStepActivity)Context, parent);
				default:
                    // Any view type without a case here, including one returned by the base class,
                    // ends in this exception.
                    throw new System.ArgumentException();
            }
        }

    }
}
