using AndroidX.AppCompat.App;
using pribeRel.Services.Timer.Contract;

namespace pribeRel.Services.Timer.Droid
{
    /// <summary>
    /// An activity that reports the person's interaction to the device activity (inactivity) timer, so that the session
    /// stays open while the person works the app. The navigation orchestrator hands the timer over when the activity resumes.
    /// A touch or key event that reaches the activity counts as an interaction: Activity.DispatchTouchEvent / DispatchKeyEvent
    /// call OnUserInteraction, as on Android; a host acting on the device can also report one through OnUserInteraction.
    /// </summary>
    public abstract class TimerActivity : AppCompatActivity
    {
        /// <summary>
        /// Stays null until the navigation orchestrator hands the timer over, so interactions
        /// before then are not reported.
        /// </summary>
        public IDeviceActivityTimer DeviceActivityTimer { protected get; set; }

        /// <summary>The person touched the screen or pressed a key.</summary>
        public override void OnUserInteraction()
        {
            // Null-conditional, so interactions are silently dropped while no timer is set.
            DeviceActivityTimer?.OnUserInteraction();
        }
    }
}
