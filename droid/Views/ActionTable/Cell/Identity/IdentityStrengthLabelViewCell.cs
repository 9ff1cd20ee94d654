/*
 * Creates the identity strength label row by inflating its layout against the parent and handing
 * the view to the label base.
 */
using Android.Views;
using Android.Widget;

namespace pribeRel.Droid.Views.ActionTable.Cell.Identity
{
    public class IdentityStrengthLabelViewCell : ActionTableLabelViewCell
    {
        public IdentityStrengthLabelViewCell(ViewGroup parent)
        : base(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.TableViewCell_IdentityStrength, parent, false))
        {
        }
    }
}
