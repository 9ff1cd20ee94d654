/*
 * Creates the reset-app row by inflating its layout against the parent, without attaching it to
 * the parent.
 */
using Android.Views;
using Android.Widget;

namespace pribeRel.Droid.Views.ActionTable.Cell.ResetApp
{
    public class ResetAppViewCell : ActionTableViewCell
    {
        public ResetAppViewCell(ViewGroup parent)
        : base(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.TableViewCell_ResetApp, parent, false))
        {
        }
    }
}
