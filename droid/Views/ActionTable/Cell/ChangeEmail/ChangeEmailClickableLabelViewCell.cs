/*
 * Creates the change-email clickable label row by inflating its layout and handing the view to the
 * clickable label base.
 */
using Android.Views;

namespace pribeRel.Droid.Views.ActionTable.Cell.ChangeEmail
{
    public class ChangeEmailClickableLabelViewCell : ClickableActionTableLabelViewCell
    {
        public ChangeEmailClickableLabelViewCell(ViewGroup parent)
        : base(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.TableViewCell_ChangeEmailClickableLabel, parent, false))
        {
        }
    }
}
