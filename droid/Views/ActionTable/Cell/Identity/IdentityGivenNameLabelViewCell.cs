/*
 * Creates the given-name label row for the identity table by inflating its layout and handing the
 * view to the label base.
 */
using Android.Views;

namespace pribeRel.Droid.Views.ActionTable.Cell.Identity
{
    public class IdentityGivenNameLabelViewCell : ActionTableLabelViewCell
    {
        public IdentityGivenNameLabelViewCell(ViewGroup parent)
        : base(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.TableViewCell_IdentityGivenName, parent, false))
        {
        }
    }
}
