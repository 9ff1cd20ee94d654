/*
 * Builds a table cell from the Australian visa layout, inflated with the parent's context but not
 * attached.
 */
using Android.Views;

namespace pribeRel.Droid.Views.ActionTable.Cell.AdditionalDocuments
{
    public class AustralianVisaViewCell : ActionTableViewCell
    {
        public AustralianVisaViewCell(ViewGroup parent)
        : base(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.TableViewCell_AustralianVisa, parent, false))
        {
        }
    }
}
