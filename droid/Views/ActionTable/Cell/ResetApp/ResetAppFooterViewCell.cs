/*
 * Creates the reset-app footer cell by inflating its layout against the parent, without attaching
 * it to the parent.
 */
using Android.Views;

namespace pribeRel.Droid.Views.ActionTable.Cell.ResetApp
{
    public class ResetAppFooterViewCell : ActionTableFooterViewCell
    {
        public ResetAppFooterViewCell(ViewGroup parent)
        : base(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.TableViewCell_ResetAppFooter, parent, false))
        {
        }
    }
}
