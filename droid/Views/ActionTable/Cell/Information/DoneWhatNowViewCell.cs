/*
 * Creates the "done, what now" row from its layout and passes the view to the external link cell
 * base.
 */
using Android.Views;

namespace pribeRel.Droid.Views.ActionTable.Cell.Information
{
    public class DoneWhatNowViewCell : ActionTableExternalLinkViewCell
    {
        public DoneWhatNowViewCell(ViewGroup parent)
        : base(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.TableViewCell_DoneWhatNow, parent, false))
        {
        }
    }
}
