/*
 * Builds a table cell from the birth certificate layout, inflated against the parent and left for
 * the list to attach.
 */
using Android.Views;

namespace pribeRel.Droid.Views.ActionTable.Cell.AdditionalDocuments
{
    public class BirthCertificateViewCell : ActionTableViewCell
    {
        public BirthCertificateViewCell(ViewGroup parent)
        : base(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.TableViewCell_BirthCertificate, parent, false))
        {
        }
    }
}
