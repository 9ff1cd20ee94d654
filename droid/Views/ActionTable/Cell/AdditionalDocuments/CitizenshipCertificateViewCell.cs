/*
 * Builds a table cell from the citizenship certificate layout, inflated against the parent and
 * left for the list to attach.
 */
using Android.Views;

namespace pribeRel.Droid.Views.ActionTable.Cell.AdditionalDocuments
{
    public class CitizenshipCertificateViewCell : ActionTableViewCell
    {
        public CitizenshipCertificateViewCell(ViewGroup parent)
        : base(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.TableViewCell_CitizenshipCertificate, parent, false))
        {
        }
    }
}
