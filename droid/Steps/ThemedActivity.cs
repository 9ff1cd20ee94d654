/*
 * Base for activities that share window styling and a capped font size. On creation it marks the
 * window secure and sets the status bar colour, transparent by default, before base creation runs.
 * On every resume it draws system bar backgrounds and turns on light navigation bar styling,
 * unless a subclass asks for white buttons. AttachBaseContext caps the system font scale at 1.3
 * for the activity's context, and below API 28 the Resources getter applies the same cap again.
 */
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Views;
using AndroidX.AppCompat.App;
using pribeRel.Services.Timer.Droid;
using Build = Android.OS.Build;

namespace pribeRel.Droid.Steps
{
    public abstract class ThemedActivity : TimerActivity
    {
        /// <summary>
        /// Subclasses return true to keep the navigation buttons white; the default false adds the
        /// LightNavigationBar flag on resume.
        /// </summary>
        protected virtual bool WhiteNavigationControlButtons => false;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // FLAG_SECURE stops screenshots and keeps the window's content off displays that are
            // not secure.
            Window.SetFlags(WindowManagerFlags.Secure, WindowManagerFlags.Secure);
            ChangeStatusBarColor(GetStatusBarColor());
            base.OnCreate(savedInstanceState);
        }

        /// <summary>
        /// Reports a software navigation bar unless the device has both a hardware back key and a
        /// hardware home key.
        /// </summary>
        private bool HasNavigationBar()
        {
            var hasBackKey = KeyCharacterMap.DeviceHasKey(Keycode.Back);
            var hasHomeKey = KeyCharacterMap.DeviceHasKey(Keycode.Home);
            return !(hasBackKey && hasHomeKey);
        }

        protected void ChangeStatusBarColor(Color color)
        {
            Window.SetStatusBarColor(color);
        }

        /// <summary>
        /// Subclasses override this to give a solid status bar colour; it is read once during
        /// OnCreate.
        /// </summary>
        protected virtual Color GetStatusBarColor()
        {
            return Color.Transparent;
        }

        protected override void OnResume()
        {
            base.OnResume();
            ChangeNavigationTheme();
        }

        /// <summary>
        /// The light flag is only ever added here, never cleared, so a subclass that wants white
        /// buttons also needs the flag not to be set already on the decor view.
        /// </summary>
        private void ChangeNavigationTheme()
        {
            Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
            var flags = (int)Window.DecorView.SystemUiVisibility;

            if (!WhiteNavigationControlButtons)
                flags |= (int)SystemUiFlags.LightNavigationBar;

            Window.DecorView.SystemUiVisibility = (StatusBarVisibility)flags;
        }

        private static float MaxFontScale = 1.3f;
        private float osFontScale = 1;

        /// <summary>
        /// A system scale of 1.5 becomes 1.3 in a new configuration context, while 1.2 passes
        /// through with the original context. The uncapped value is kept in osFontScale for the
        /// Resources getter.
        /// </summary>
        protected override void AttachBaseContext(Android.Content.Context @base)
        {
            var config = @base.Resources.Configuration;
            osFontScale = config.FontScale;

            Android.Content.Context context;
            if (config.FontScale > MaxFontScale)
            {
                var configuration = new Android.Content.Res.Configuration(config) { FontScale = ThemedActivity.MaxFontScale };
                context = @base.CreateConfigurationContext(configuration);
            }
            else
            {
                context = @base;
            }
            base.AttachBaseContext(context);
        }

        public override Resources Resources
        {
            get
            {
                var resources = base.Resources;
                // Below API 28, every access builds new resources from a configuration whose font
                // scale is capped at 1.3 again; from API 28 on, the base resources are returned
                // unchanged.
                if ((int)Build.VERSION.SdkInt < 28)
                {
                    var configuration = resources.Configuration;
                    configuration.FontScale = osFontScale > MaxFontScale ? MaxFontScale : osFontScale;
                    return CreateConfigurationContext(configuration).Resources;
                }
                else
                {
                    return resources;
                }
            }
        }
    }
}
