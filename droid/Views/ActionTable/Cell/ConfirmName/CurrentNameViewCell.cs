/*
 * Creates the current-name row by inflating its layout and handing the view to the linking
 * document adapter's name holder.
 */
using Android.Views;
using pribeRel.Droid.Steps.LinkingDocument;

namespace pribeRel.Droid.Views.ActionTable.Cell.ConfirmName
{
    public class CurrentNameViewCell : LinkingDocumentAdapter.NameViewHolder
    {
        public CurrentNameViewCell(ViewGroup parent)
        : base(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.TableViewCell_LinkingDocumentName_CurrentName, parent, false))
        {
        }
    }
}
