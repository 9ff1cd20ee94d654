// Stand-in for Android.Content.Res.ColorStateList (Mono.Android): colours chosen by view state (checked, pressed, ...).
namespace Android.Content.Res
{
    public class ColorStateList : Java.Lang.Object
    {
        private readonly int[][] _states;
        private readonly int[] _colors;

        public ColorStateList(int[][] states, int[] colors)
        {
            // Null states or colours become empty arrays in this stub, whereas Android's
            // constructor throws on null.
            _states = states ?? new int[0][];
            _colors = colors ?? new int[0];
        }

        public static ColorStateList ValueOf(Graphics.Color color) => new ColorStateList(new[] { new int[0] }, new[] { color.ToArgb() });

        public int DefaultColor
        {
            get
            {
                for (var i = 0; i < _states.Length && i < _colors.Length; i++)
                    if (_states[i].Length == 0)
                        return _colors[i];
                return _colors.Length > 0 ? _colors[0] : unchecked((int)0xff000000);
            }
        }

        public bool IsStateful => _states.Length > 1 || (_states.Length == 1 && _states[0].Length > 0);

        public int GetColorForState(int[] stateSet, int defaultColor)
        {
            for (var i = 0; i < _states.Length && i < _colors.Length; i++)
                if (Util.StateSet.StateSetMatches(_states[i], stateSet))
                    return _colors[i];
            return defaultColor;
        }
    }
}
