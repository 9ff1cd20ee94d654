/*
 * Reuses the change-email footer layout that the plain footer cell also inflates, but binds it
 * through the HTML footer base.
 */
using Android.Views;

namespace pribeRel.Droid.Views.ActionTable.Cell.ChangeEmail
{
    public class ChangeEmailHtmlFooterViewCell : ActionTableHtmlFooterViewCell
    {
        public ChangeEmailHtmlFooterViewCell(ViewGroup parent)
        : base(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.TableViewCell_ChangeEmailFooter, parent, false))
        {
        }
    }
}
