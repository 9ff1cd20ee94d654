/*
 * Creates the privacy notice row by inflating its layout against the parent, without attaching it
 * to the parent.
 */
using Android.Views;

namespace pribeRel.Droid.Views.ActionTable.Cell.Information
{
    public class PrivacyNoticeViewCell : ActionTableViewCell
    {
        public PrivacyNoticeViewCell(ViewGroup parent)
        : base(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.TableViewCell_PrivacyNotice, parent, false))
        {
        }
    }
}
