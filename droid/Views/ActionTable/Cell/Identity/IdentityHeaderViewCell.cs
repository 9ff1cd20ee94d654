/*
 * Creates the identity header cell by inflating its layout against the parent, without attaching
 * it to the parent.
 */
using Android.Views;

namespace pribeRel.Droid.Views.ActionTable.Cell.Identity
{
    public class IdentityHeaderViewCell : ActionTableHeaderViewCell
    {
        public IdentityHeaderViewCell(ViewGroup parent)
        : base(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.TableViewCell_IdentityHeader, parent, false))
        {
        }
    }
}
