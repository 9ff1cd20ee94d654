/*
 * Creates the version label row by inflating its layout against the parent and handing the view to
 * the label base.
 */
using Android.Views;

namespace pribeRel.Droid.Views.ActionTable.Cell.Information
{
    public class VersionLabelViewCell : ActionTableLabelViewCell
    {
        public VersionLabelViewCell(ViewGroup parent)
        : base(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.TableViewCell_Version, parent, false))
        {
        }
    }
}
