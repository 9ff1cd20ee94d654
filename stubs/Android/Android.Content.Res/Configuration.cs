// Stand-in for Android.Content.Res.Configuration (Mono.Android): the device configuration resources are chosen for. The device
// is a phone held upright; its font scale is the person's text size setting (StandInDevice.FontScale, 1.0 by default).
namespace Android.Content.Res
{
    public class Configuration : Java.Lang.Object
    {
        /// <summary>The device's own configuration (what new contexts get).</summary>
        internal static readonly Configuration Device = new Configuration();

        public Configuration() { }

        public Configuration(Configuration o)
        {
            SetTo(o);
        }

        public float FontScale { get; set; } = 1f;

        public int DensityDpi { get; set; } = 480;

        public int ScreenWidthDp { get; set; } = 360;

        public int ScreenHeightDp { get; set; } = 780;

        public void SetTo(Configuration o)
        {
            if (o == null)
                return;
            FontScale = o.FontScale;
            DensityDpi = o.DensityDpi;
            ScreenWidthDp = o.ScreenWidthDp;
            ScreenHeightDp = o.ScreenHeightDp;
        }

        public override string ToString() => $"{{fontScale={FontScale} densityDpi={DensityDpi}}}";
    }
}
