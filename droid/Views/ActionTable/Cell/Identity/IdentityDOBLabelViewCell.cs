/*
 * Creates the date-of-birth label row for the identity table by inflating its layout and handing
 * the view to the label base.
 */
using Android.Views;

namespace pribeRel.Droid.Views.ActionTable.Cell.Identity
{
    public class IdentityDOBLabelViewCell : ActionTableLabelViewCell
    {
        public IdentityDOBLabelViewCell(ViewGroup parent)
        : base(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.TableViewCell_IdentityDateOfBirth, parent, false))
        {
        }
    }
}
