/*
 * Creates the single given name row for OCR review, inflating its layout and passing the step
 * activity to the input view holder base.
 */
using Android.Content;
using Android.Views;
using pribeRel.Droid.Steps;
using pribeRel.Droid.Steps.OCRReview;

namespace pribeRel.Droid.Views.ActionTable.Cell.OCRReview
{
    public class GivenNameTitledLabelViewCell : OCRReviewInputViewHolder
    {
        public GivenNameTitledLabelViewCell(IStepActivity context, ViewGroup parent)
        : base(context, LayoutInflater.From(parent.Context).Inflate(Resource.Layout.TableViewCell_OCRReviewTitledLabel_GivenName, parent, false)) { }
    }
}
