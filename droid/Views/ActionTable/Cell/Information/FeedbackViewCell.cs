/*
 * Creates the Feedback row by inflating its layout against the parent, without attaching it to the
 * parent.
 */
using Android.Views;

namespace pribeRel.Droid.Views.ActionTable.Cell.Information
{
    public class FeedbackViewCell : ActionTableViewCell
    {
        public FeedbackViewCell(ViewGroup parent)
       : base(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.TableViewCell_Feedback, parent, false))
        {
        }
    }
}
