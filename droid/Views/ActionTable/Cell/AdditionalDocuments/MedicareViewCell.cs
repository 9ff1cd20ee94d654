/*
 * Builds a table cell from the Medicare layout, inflated against the parent but left unattached
 * for the list.
 */
using Android.Views;

namespace pribeRel.Droid.Views.ActionTable.Cell.AdditionalDocuments
{
    public class MedicareViewCell : ActionTableViewCell
    {
        public MedicareViewCell(ViewGroup parent)
        : base(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.TableViewCell_Medicare, parent, false))
        {
        }
    }
}
