/*
 * Creates the card number row for OCR review, inflating its layout and passing the step activity
 * unchanged to the input view holder base.
 */
using Android.Views;
using pribeRel.Droid.Steps;
using pribeRel.Droid.Steps.OCRReview;

namespace pribeRel.Droid.Views.ActionTable.Cell.OCRReview
{
    public class CardNumberTitledLabelViewCell : OCRReviewInputViewHolder
    {
        public CardNumberTitledLabelViewCell(IStepActivity stepActivity, ViewGroup parent)
        : base(stepActivity, LayoutInflater.From(parent.Context).Inflate(Resource.Layout.TableViewCell_OCRReviewTitledLabel_CardNumber, parent, false))
        {
        }
    }
}
