/*
 * Builds a table cell from the ImmiCard layout, inflated against the parent but left unattached
 * for the list.
 */
using Android.Views;

namespace pribeRel.Droid.Views.ActionTable.Cell.AdditionalDocuments
{
    public class ImmiCardViewCell : ActionTableViewCell
    {
        public ImmiCardViewCell(ViewGroup parent)
        : base(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.TableViewCell_ImmiCard, parent, false))
        {
        }
    }
}
