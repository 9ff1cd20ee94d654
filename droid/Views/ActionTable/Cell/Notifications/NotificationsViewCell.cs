/*
 * Creates the notifications row by inflating its layout against the parent, without attaching it
 * to the parent.
 */
using Android.Views;
using Android.Widget;

namespace pribeRel.Droid.Views.ActionTable.Cell.Notifications
{
    public class NotificationsViewCell : ActionTableViewCell
    {
        public NotificationsViewCell(ViewGroup parent)
        : base(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.TableViewCell_Notifications, parent, false))
        {
        }
    }
}
