// Stand-in for Android.Views.ViewTreeObserver (Mono.Android): one per view tree (the root's); GlobalLayout is raised after the
// window's content is set, when the soft keyboard shows or hides (Android.Views.InputMethods.InputMethodManager), and
// whenever someone calls DispatchOnGlobalLayout().
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Android.Views
{
    public sealed class ViewTreeObserver : Java.Lang.Object
    {
        private readonly List<IOnGlobalLayoutListener> _globalLayoutListeners = new List<IOnGlobalLayoutListener>();

        internal ViewTreeObserver()
        {
        }

        public event EventHandler GlobalLayout;

        public bool IsAlive => true;

        public void AddOnGlobalLayoutListener(IOnGlobalLayoutListener listener)
        {
            if (listener != null && !_globalLayoutListeners.Contains(listener))
                _globalLayoutListeners.Add(listener);
        }

        public void RemoveOnGlobalLayoutListener(IOnGlobalLayoutListener victim) => _globalLayoutListeners.Remove(victim);

        public void RemoveGlobalOnLayoutListener(IOnGlobalLayoutListener victim) => RemoveOnGlobalLayoutListener(victim);

        public void DispatchOnGlobalLayout()
        {
            foreach (var listener in _globalLayoutListeners.ToArray())
                listener.OnGlobalLayout();
            GlobalLayout?.Invoke(this, EventArgs.Empty);
        }

        public interface IOnGlobalLayoutListener : IJavaObject
        {
            void OnGlobalLayout();
        }
    }
}
