/*
 * Creates the supported services row by inflating its layout against the parent, without attaching
 * it to the parent.
 */
using Android.Views;

namespace pribeRel.Droid.Views.ActionTable.Cell.Information
{
    public class SupportedServicesViewCell : ActionTableViewCell
    {
        public SupportedServicesViewCell(ViewGroup parent)
        : base(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.TableViewCell_SupportedServices, parent, false))
        {
        }
    }
}
