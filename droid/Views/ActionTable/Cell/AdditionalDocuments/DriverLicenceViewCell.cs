/*
 * Builds a table cell from the driver's licence layout, inflated with the parent's context but not
 * attached.
 */
using Android.Views;

namespace pribeRel.Droid.Views.ActionTable.Cell.AdditionalDocuments
{
    public class DriverLicenceViewCell : ActionTableViewCell
    {
        public DriverLicenceViewCell(ViewGroup parent)
        : base(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.TableViewCell_DriversLicence, parent, false))
        {
        }
    }
}
