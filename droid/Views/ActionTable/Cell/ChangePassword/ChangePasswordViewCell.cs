/*
 * Creates the change-password row by inflating its layout against the parent, without attaching it
 * to the parent.
 */
using Android.Views;

namespace pribeRel.Droid.Views.ActionTable.Cell.ChangePassword
{
    public class ChangePasswordViewCell : ActionTableViewCell
    {
        public ChangePasswordViewCell(ViewGroup parent)
        : base(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.TableViewCell_ChangePassword, parent, false))
        {
        }
    }
}
