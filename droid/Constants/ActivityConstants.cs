/*
 * Holds the app label and the Android style names that activities reference as themes; each is a
 * compile-time constant, so its value is copied into every assembly that uses it, and those
 * assemblies must be rebuilt after a change.
 */
namespace pribeRel.Droid.Constants
{
    public static class ActivityConstants
    {
        public const string Label = "pribeRel";
        public const string ThemeBase = "@style/pribeRel.Theme";
        public const string ThemeNoActionBar = "@style/pribeRel.Theme.NoActionBar";
        public const string ThemeTransparent = "@style/pribeRel.Theme.Splash";
        public const string ThemeDark = "@style/pribeRel.Theme.Dark.NoActionBar";
        public const string ThemeSplash = "@style/pribeRel.Theme.Splash";
        public const string ThemeDashboard = "@style/pribeRel.Theme.Dashboard";
        public const string ThemeNoActionBarWhiteStatusBarText = "@style/pribeRel.Theme.NoActionBar.WhiteStatusBarText";
        public const string ThemeLaunch = "@style/pribeRel.Theme.Launch";
    }
}
