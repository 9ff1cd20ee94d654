/*
 * Creates the change-email footer cell by inflating its layout against the parent, without
 * attaching it to the parent.
 */
using Android.Views;

namespace pribeRel.Droid.Views.ActionTable.Cell.ChangeEmail
{
    public class ChangeEmailFooterViewCell : ActionTableFooterViewCell
    {
        public ChangeEmailFooterViewCell(ViewGroup parent)
        : base(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.TableViewCell_ChangeEmailFooter, parent, false))
        {
        }
    }
}
