/*
 * Raises the base Visible event from a GlobalLayoutListener, which is attached to the activity's
 * decor view the first time a handler subscribes. Both the activity and the listener are held
 * through weak references, so this service does not keep either of them alive itself.
 */
using System;
using Android.App;
using pribeRel.Droid.Services;

namespace pribeRel.Droid.Events.Keyboard
{
    public class SoftwareKeyboardService : SoftwareKeyboardServiceBase
    {
        private readonly WeakReference<Activity> _activityReference;
        private WeakReference<GlobalLayoutListener> _globalLayoutListenerReference;

        private Activity _activity
        {
            get
            {
                if (_activityReference.TryGetTarget(out var activity))
                {
                    return activity;
                }
                return null;
            }
        }

        private GlobalLayoutListener _globalLayoutListener
        {
            get
            {
                if (!(_globalLayoutListenerReference is null) && _globalLayoutListenerReference.TryGetTarget(out var listener))
                {
                    return listener;
                }
                return null;
            }
        }

        public SoftwareKeyboardService(Activity activity)
        {
            _activityReference = new WeakReference<Activity>(activity);
        }

        public override event SoftwareKeyboardEventHandler Visible
        {
            add
            {
                base.Visible += value;
                // Runs on every subscription but only creates a listener when the weak reference
                // is unset or cleared, so repeated adds do not register duplicates.
                CheckListener();
            }

            remove
            {
                base.Visible -= value;
            }
        }

        private void CheckListener()
        {
            if (_globalLayoutListener is null)
            {
                var listener = new GlobalLayoutListener(this, _activity);
                _globalLayoutListenerReference = new WeakReference<GlobalLayoutListener>(listener);
                // If the activity has already been collected, nothing is registered, yet the new
                // listener's weak reference is still stored.
                _activity?.Window.DecorView.ViewTreeObserver.AddOnGlobalLayoutListener(listener);
            }
        }
    }
}
