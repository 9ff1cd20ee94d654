/*
 * Creates the licence number row for OCR review, inflating its layout and passing the step
 * activity, here named context, to the input view holder base.
 */
using Android.Content;
using Android.Views;
using pribeRel.Droid.Steps;
using pribeRel.Droid.Steps.OCRReview;

namespace pribeRel.Droid.Views.ActionTable.Cell.OCRReview
{
    public class LicenceNumberTitledLabelViewCell : OCRReviewInputViewHolder
    {
        public LicenceNumberTitledLabelViewCell(IStepActivity context, ViewGroup parent)
        : base(context, LayoutInflater.From(parent.Context).Inflate(Resource.Layout.TableViewCell_OCRReviewTitledLabel_LicenceNumber, parent, false)) { }
    }
}
