/*
 * Builds a table cell from the passport layout, inflated against the parent but left unattached
 * for the list.
 */
using Android.Views;

namespace pribeRel.Droid.Views.ActionTable.Cell.AdditionalDocuments
{
    public class PassportViewCell : ActionTableViewCell
    {
        public PassportViewCell(ViewGroup parent)
        : base(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.TableViewCell_Passport, parent, false))
        {
        }
    }
}
