/*
 * Creates the change-email label row by inflating its layout and handing the view to the label
 * cell base.
 */
using Android.Views;

namespace pribeRel.Droid.Views.ActionTable.Cell.ChangeEmail
{
    public class ChangeEmailLabelViewCell : ActionTableLabelViewCell
    {
        public ChangeEmailLabelViewCell(ViewGroup parent)
        : base(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.TableViewCell_ChangeEmailLabel, parent, false))
        {
        }
    }
}
