// Stand-in for Android.Util.DisplayMetrics, TypedValue, ComplexUnitType and StateSet (Mono.Android). The "screen" is a fixed
// phone screen: 1080 x 2340 pixels at 3x (xxhdpi); text scales with the device's font scale (Configuration.FontScale).
namespace Android.Util
{
    public enum DisplayMetricsDensity
    {
        Low = 120,
        Medium = 160,
        High = 240,
        Xhigh = 320,
        Xxhigh = 480,
        Xxxhigh = 640,
    }

    public class DisplayMetrics : Java.Lang.Object
    {
        public float Density { get; set; } = 3f;
        public DisplayMetricsDensity DensityDpi { get; set; } = DisplayMetricsDensity.Xxhigh;
        public float ScaledDensity { get; set; } = 3f;
        public int WidthPixels { get; set; } = 1080;
        public int HeightPixels { get; set; } = 2340;
        public float Xdpi { get; set; } = 440f;
        public float Ydpi { get; set; } = 440f;

        public void SetTo(DisplayMetrics other)
        {
            Density = other.Density;
            DensityDpi = other.DensityDpi;
            ScaledDensity = other.ScaledDensity;
            WidthPixels = other.WidthPixels;
            HeightPixels = other.HeightPixels;
            Xdpi = other.Xdpi;
            Ydpi = other.Ydpi;
        }
    }

    public enum ComplexUnitType
    {
        Px = 0,
        Dip = 1,
        Sp = 2,
        Pt = 3,
        In = 4,
        Mm = 5,
    }

    public class TypedValue : Java.Lang.Object
    {
        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics) => unit switch
        {
            ComplexUnitType.Px => value,
            ComplexUnitType.Dip => value * metrics.Density,
            ComplexUnitType.Sp => value * metrics.ScaledDensity,
            ComplexUnitType.Pt => value * metrics.Xdpi * (1f / 72),
            ComplexUnitType.In => value * metrics.Xdpi,
            ComplexUnitType.Mm => value * metrics.Xdpi * (1f / 25.4f),
            _ => 0,
        };
    }

    public class StateSet : Java.Lang.Object
    {
        public static int[] WildCard => new int[0];

        public static bool StateSetMatches(int[] stateSpec, int[] stateSet)
        {
            // Every spec entry is checked to the end and a null state set counts as empty, while
            // Android stops matching at a 0 entry and, for a null state set, matches only a
            // wildcard spec.
            foreach (var spec in stateSpec)
            {
                var wanted = spec > 0;
                var state = wanted ? spec : -spec;
                var present = System.Array.IndexOf(stateSet ?? new int[0], state) >= 0;
                if (present != wanted)
                    return false;
            }
            return true;
        }
    }
}
