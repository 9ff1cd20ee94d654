/*
 * Creates the name row for OCR review, inflating its layout and passing the step activity
 * unchanged to the input view holder base.
 */
using Android.Views;
using pribeRel.Droid.Steps;
using pribeRel.Droid.Steps.OCRReview;

namespace pribeRel.Droid.Views.ActionTable.Cell.OCRReview
{
    public class NameTitledLabelViewCell : OCRReviewInputViewHolder
    {
        public NameTitledLabelViewCell(IStepActivity stepActivity, ViewGroup parent)
        : base(stepActivity, LayoutInflater.From(parent.Context).Inflate(Resource.Layout.TableViewCell_OCRReviewTitledLabel_Name, parent, false))
        {
        }
    }
}
