using System;
using Android.App;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Java.Interop;

namespace pribeRel.Droid.Events.Keyboard
{
    // This listener measures the difference between the visual frame and know that the
    // keyboard will be visible when there is a difference of content.
    public class GlobalLayoutListener : Java.Lang.Object, ViewTreeObserver.IOnGlobalLayoutListener
    {
        /// <summary>
        /// Weak references keep this listener, which the view tree holds, from keeping the service
        /// or activity alive; once either is collected, the matching step is skipped.
        /// </summary>
        readonly WeakReference<ISoftwareKeyboardService> _softwareKeyboardServiceReference;
        readonly WeakReference<Activity> _activityReference;

        ISoftwareKeyboardService _softwareKeyboardService
        {
            get
            {
                if (!_softwareKeyboardServiceReference.TryGetTarget(out var service))
                {
                    return null;
                }
                return service;
            }
        }

        Activity _activity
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

        View _contentView => _activity?.Window.DecorView;

        public GlobalLayoutListener(ISoftwareKeyboardService softwareKeyboardService, Activity activity)
        {
            _softwareKeyboardServiceReference = new WeakReference<ISoftwareKeyboardService>(softwareKeyboardService);
            _activityReference = new WeakReference<Activity>(activity);
        }

        public void OnGlobalLayout()
        {
            var contentView = _contentView;
            // If the activity was collected there is nothing to measure.
            if (contentView is null)
                return;

            Rect r = new Rect();
            // Update r with the visible dimensions
            contentView.GetWindowVisibleDisplayFrame(r);


            int screenHeight = contentView.RootView.Height;

            // this calculation will give you how much space is between the visible display area and 
            // the bottom of the visible window.  Normally this is 0 but when the keyboard is shown, this 
            // height is the height of the keyboard.
            //gets the height of the keyboard by subtracting the visible frame height from the total frame height
            int heightDifference = screenHeight - r.Bottom;

            // if more than 15% of the screen, so more than the fixed navigations bars,
            // the keyboard is displayed
            _softwareKeyboardService?.InvokeKeyboardVisibility(new SoftwareKeyboardEventArgs(heightDifference > screenHeight * .15));
        }
    }
}
