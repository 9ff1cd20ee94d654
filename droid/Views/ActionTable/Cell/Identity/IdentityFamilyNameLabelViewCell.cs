/*
 * Creates the family-name label row for the identity table by inflating its layout and handing the
 * view to the label base.
 */
using Android.Views;

namespace pribeRel.Droid.Views.ActionTable.Cell.Identity
{
    public class IdentityFamilyNameLabelViewCell : ActionTableLabelViewCell
    {
        public IdentityFamilyNameLabelViewCell(ViewGroup parent)
        : base(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.TableViewCell_IdentityFamilyName, parent, false))
        {
        }
    }
}
