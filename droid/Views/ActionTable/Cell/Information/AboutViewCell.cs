/*
 * Creates the About row by inflating its layout against the parent, without attaching it to the
 * parent.
 */
using Android.Views;

namespace pribeRel.Droid.Views.ActionTable.Cell.Information
{
    public class AboutViewCell : ActionTableViewCell
    {
        public AboutViewCell(ViewGroup parent)
        : base(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.TableViewCell_About, parent, false))
        {
        }
    }
}
