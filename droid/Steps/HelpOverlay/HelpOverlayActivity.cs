/*
 * Activity that only forwards OnCreate to the base class; it sets no content view and keeps no
 * state.
 */
using Android.App;
using Android.OS;

namespace pribeRel.Droid.Steps.HelpOverlay
{
    [Activity(Label = "HelpOverlayActivity")]
    public class HelpOverlayActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
    }
}
