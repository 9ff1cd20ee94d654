/*
 * Creates the Tutorial row by inflating its layout against the parent, without attaching it to the
 * parent.
 */
using Android.Views;

namespace pribeRel.Droid.Views.ActionTable.Cell.Information
{
    public class TutorialViewCell : ActionTableViewCell
    {
        public TutorialViewCell(ViewGroup parent)
        : base(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.TableViewCell_Tutorial, parent, false))
        {
        }
    }
}
