// Stand-in for Android.Views.InputMethods.InputMethodManager (Mono.Android): the device's soft keyboard, shown or hidden.
// There is one keyboard: InputMethodManager.IsSoftInputShown and SoftInputTarget tell a host whether it is up and for which
// view. Showing or hiding it raises GlobalLayout on the window's view tree, and the window's visible frame
// (View.GetWindowVisibleDisplayFrame) loses the keyboard's height (40% of the screen) while it is up — the app's keyboard
// listener measures exactly that. Context.GetSystemService(Context.InputMethodService) hands out an InputMethodManager.
// A tap on an EditText focuses it and brings the keyboard up, as on a phone; the host puts it down with
// InputMethodManager.DismissSoftInput() (the back key) or the app hides it itself.
using System;
using Android.OS;

namespace Android.Views.InputMethods
{
    public class InputMethodManager : Java.Lang.Object
    {
        private static readonly object Gate = new object();

        /// <summary>For the Context stand-in's GetSystemService(InputMethodService).</summary>
        public InputMethodManager()
        {
        }

        /// <summary>Stand-in: whether the soft keyboard is up.</summary>
        public static bool IsSoftInputShown { get; private set; }

        /// <summary>Stand-in: the view the keyboard types into while it is up.</summary>
        public static View SoftInputTarget { get; private set; }

        /// <summary>Stand-in: raised when the keyboard shows or hides.</summary>
        public static event EventHandler SoftInputChanged;

        public bool IsAcceptingText => IsSoftInputShown;

        public bool IsActive(View view) => IsSoftInputShown && SoftInputTarget == view;

        public bool ShowSoftInput(View view, ShowFlags flags)
        {
            if (view == null || !view.IsAttachedToWindow)
                return false;
            Show(view);
            return true;
        }

        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags)
        {
            var target = SoftInputTarget;
            if (!IsSoftInputShown || target == null || windowToken == null || !ReferenceEquals(target.WindowToken, windowToken))
                return false;
            Hide();
            return true;
        }

        public void ToggleSoftInput(ShowFlags showFlags, HideSoftInputFlags hideFlags)
        {
            if (IsSoftInputShown)
            {
                Hide();
                return;
            }
            // Shown for the view that last took the focus; the keyboard needs a view to type into.
            var target = LastFocused;
            if (target != null && target.IsAttachedToWindow)
                Show(target);
        }

        /// <summary>Stand-in: what the person's back key does while the keyboard is up — it goes down.</summary>
        public static void DismissSoftInput() => Hide();

        internal static View LastFocused { get; set; }

        internal static bool IsShownFor(Window window) => IsSoftInputShown && SoftInputTarget?.AttachedWindow == window;

        internal static int KeyboardHeight(int screenHeight) => screenHeight * 2 / 5;

        internal static void HideFor(Window window)
        {
            if (IsShownFor(window))
                Hide();
        }

        private static void Show(View view)
        {
            Window previous;
            lock (Gate)
            {
                if (IsSoftInputShown && SoftInputTarget == view)
                    return;
                previous = IsSoftInputShown ? SoftInputTarget?.AttachedWindow : null;
                IsSoftInputShown = true;
                SoftInputTarget = view;
            }
            if (previous != null && previous != view.AttachedWindow)
                previous.DecorView.ViewTreeObserver.DispatchOnGlobalLayout();
            view.AttachedWindow?.DecorView.ViewTreeObserver.DispatchOnGlobalLayout();
            SoftInputChanged?.Invoke(null, EventArgs.Empty);
        }

        private static void Hide()
        {
            Window window;
            lock (Gate)
            {
                if (!IsSoftInputShown)
                    return;
                window = SoftInputTarget?.AttachedWindow;
                IsSoftInputShown = false;
            }
            window?.DecorView.ViewTreeObserver.DispatchOnGlobalLayout();
            SoftInputChanged?.Invoke(null, EventArgs.Empty);
        }
    }

    [Flags]
    public enum ShowFlags
    {
        Implicit = 1,
        Forced = 2,
    }

    [Flags]
    public enum HideSoftInputFlags
    {
        None = 0,
        ImplicitOnly = 1,
        NotAlways = 2,
    }

    public enum ImeAction
    {
        ImeNull = 0,
        Unspecified = 0,
        None = 1,
        Go = 2,
        Search = 3,
        Send = 4,
        Next = 5,
        Done = 6,
        Previous = 7,
    }
}
