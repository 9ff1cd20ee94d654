/*
 * Creates the date-of-birth editor row for OCR review. It forwards the date picker activity as the
 * base's last argument, after the view, so the argument order differs from this constructor's own
 * parameter order.
 */
using Android.Views;
using pribeRel.Droid.Steps;
using pribeRel.Droid.Steps.OCRReview;

namespace pribeRel.Droid.Views.ActionTable.Cell.OCRReview
{
    public class DateOfBirthOCRReviewViewCell : OCRReviewDateOfBirthViewHolder
    {
        public DateOfBirthOCRReviewViewCell(IStepActivity context, IDatePickerActivity datePickerActivity, ViewGroup parent)
        : base(context, LayoutInflater.From(parent.Context).Inflate(Resource.Layout.TableViewCell_OCRReviewDateOfBirth, parent, false), datePickerActivity)
        {
        }
    }
}
