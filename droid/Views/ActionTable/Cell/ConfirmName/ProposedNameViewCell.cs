/*
 * Creates the proposed-name row by inflating its layout and handing the view to the linking
 * document adapter's name holder, like the current-name row.
 */
using Android.Views;
using pribeRel.Droid.Steps.LinkingDocument;

namespace pribeRel.Droid.Views.ActionTable.Cell.ConfirmName
{
    public class ProposedNameViewCell : LinkingDocumentAdapter.NameViewHolder
    {
        public ProposedNameViewCell(ViewGroup parent)
        : base(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.TableViewCell_LinkingDocumentName_ProposedName, parent, false))
        {
        }
    }
}
