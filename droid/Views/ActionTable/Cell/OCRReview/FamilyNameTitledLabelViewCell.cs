/*
 * Creates the family name row for OCR review, inflating its layout and passing the step activity
 * unchanged to the input view holder base.
 */
using Android.Views;
using pribeRel.Droid.Steps;
using pribeRel.Droid.Steps.OCRReview;

namespace pribeRel.Droid.Views.ActionTable.Cell.OCRReview
{
    public class FamilyNameTitledLabelViewCell : OCRReviewInputViewHolder
    {
        public FamilyNameTitledLabelViewCell(IStepActivity stepActivity, ViewGroup parent)
        : base(stepActivity, LayoutInflater.From(parent.Context).Inflate(Resource.Layout.TableViewCell_OCRReviewTitledLabel_FamilyName, parent, false))
        {
        }
    }
}
