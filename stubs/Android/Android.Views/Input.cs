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
            Obtain(other.DownTime, other.EventTime, other.Action, other._x, other._y, other.MetaState);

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
