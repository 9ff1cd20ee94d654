/*
 * Declares the handler signature for link click events, taking the sender and LinkClickEventArgs.
 */
using Android.Runtime;
using Android.Widget;

namespace pribeRel.Droid.Views
{
    public delegate void LinkClickEventHandler(object sender, LinkClickEventArgs args);
}
