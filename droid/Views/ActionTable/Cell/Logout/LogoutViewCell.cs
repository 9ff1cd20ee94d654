/*
 * Creates the Logout row by inflating its layout against the parent, without attaching it to the
 * parent.
 */
using Android.Views;

namespace pribeRel.Droid.Views.ActionTable.Cell.Logout
{
    public class LogoutViewCell : ActionTableViewCell
    {
        public LogoutViewCell(ViewGroup parent)
        : base(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.TableViewCell_Logout, parent, false))
        {
        }
    }
}
