/*
 * Builds a table cell from the facial verification layout, inflated against the parent but left
 * unattached for the list.
 */
using Android.Views;

namespace pribeRel.Droid.Views.ActionTable.Cell.AdditionalDocuments
{
    public class FacialVerificationViewCell : ActionTableViewCell
    {
        public FacialVerificationViewCell(ViewGroup parent)
        :base(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.TableViewCell_FacialVerification, parent, false))
        {
        }
    }
}
