/*
 * Creates the change-email header cell by inflating its layout against the parent, without
 * attaching it to the parent.
 */
using Android.Views;

namespace pribeRel.Droid.Views.ActionTable.Cell.ChangeEmail
{
    public class ChangeEmailHeaderViewCell : ActionTableHeaderViewCell
    {
        public ChangeEmailHeaderViewCell(ViewGroup parent)
        : base(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.TableViewCell_ChangeEmailHeader, parent, false))
        {
        }
    }
}
