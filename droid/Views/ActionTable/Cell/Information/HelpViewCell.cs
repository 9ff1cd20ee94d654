/*
 * Creates the Help row by inflating its layout against the parent, without attaching it to the
 * parent.
 */
using Android.Views;

namespace pribeRel.Droid.Views.ActionTable.Cell.Information
{
    public class HelpViewCell : ActionTableViewCell
    {
        public HelpViewCell(ViewGroup parent)
        : base(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.TableViewCell_Help, parent, false))
        {
        }
    }
}
