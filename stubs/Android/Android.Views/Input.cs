// Stand-in for Android.Views.MotionEvent, KeyEvent and KeyCharacterMap (Mono.Android): plain event records; a host makes
// them with MotionEvent.Obtain / new KeyEvent(...) to act on views (see View.Tap and View.DispatchKeyEvent).
namespace Android.Views
{
    public sealed class MotionEvent : Java.Lang.Object
    {
        private float _x;
        private float _y;

        private MotionEvent()
        {
        }

        /// <summary>
        /// Stand-in: the view under the finger. Nothing is laid out, so a tap names its view and the view groups pass the event
        /// down toward it (where Android hit-tests the coordinates); GetX/GetY are in that view's own coordinates.
        /// </summary>
        internal View Target { get; set; }

        public MotionEventActions Action { get; private set; }
        public MotionEventActions ActionMasked => Action;
        public long DownTime { get; private set; }
        public long EventTime { get; private set; }
        public int MetaState { get; private set; }
        public float RawX => _x;
        public float RawY => _y;

        public float GetX() => _x;
        public float GetY() => _y;

        public void SetLocation(float x, float y)
        {
            _x = x;
            _y = y;
        }

        public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y, int metaState) =>
            new MotionEvent { DownTime = downTime, EventTime = eventTime, Action = action, _x = x, _y = y, MetaState = metaState };

        public static MotionEvent Obtain(MotionEvent other) =>
            new MotionEvent { DownTime = other.DownTime, EventTime = other.EventTime, Action = other.Action, _x = other._x, _y = other._y, MetaState = other.MetaState, Target = other.Target };

        public void Recycle()
        {
        }
    }

    public class KeyEvent : Java.Lang.Object
    {
        public KeyEvent(KeyEventActions action, Keycode code)
        {
            Action = action;
            KeyCode = code;
        }

        public KeyEventActions Action { get; }
        public Keycode KeyCode { get; }
    }

    public class KeyCharacterMap : Java.Lang.Object
    {
        /// <summary>The stand-in device has hardware back and home keys.</summary>
        public static bool DeviceHasKey(Keycode keyCode) => keyCode == Keycode.Back || keyCode == Keycode.Home;
    }
}
