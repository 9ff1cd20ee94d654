/*
 * Creates the identity footer cell by inflating its layout and passing the view to the
 * identity-specific footer base.
 */
using Android.Views;

namespace pribeRel.Droid.Views.ActionTable.Cell.Identity
{
    public class IdentityFooterViewCell : ActionTableIdentityFooterViewCell
    {
        public IdentityFooterViewCell(ViewGroup parent)
       : base(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.TableViewCell_IdentityFooter, parent, false))
        {
        }
    }
}
