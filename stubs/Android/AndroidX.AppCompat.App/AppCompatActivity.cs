// Stand-in for AndroidX.AppCompat.App.AppCompatActivity and ActionBar (Xamarin.AndroidX.AppCompat): an activity with an
// action bar on top of its content — unless its theme has none (a style named ...NoActionBar, or windowActionBar false),
// when SupportActionBar is null as on a phone. A custom action bar view (SetCustomView) is put at the top of the window's
// decor view, so FindViewById finds its views; a host reads it from SupportActionBar.CustomView.
using System;
using Android.Content.Res;
using Android.Runtime;
using Android.Views;
using AndroidX.Fragment.App;

namespace AndroidX.AppCompat.App
{
    public class AppCompatActivity : FragmentActivity
    {
        private ActionBar _actionBar;
        private bool _actionBarChecked;

        public AppCompatActivity() { }

        protected AppCompatActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public ActionBar SupportActionBar
        {
            get
            {
                if (!_actionBarChecked)
                {
                    _actionBarChecked = true;
                    if (ThemeHasActionBar(Theme))
                        _actionBar = new ActionBar(this);
                }
                return _actionBar;
            }
        }

        private static bool ThemeHasActionBar(Android.Content.Res.Resources.Theme theme)
        {
            foreach (var style in theme.StyleNames)
            {
                var name = style;
                for (var depth = 0; name != null && depth < 30; depth++)
                {
                    if (name.Replace('_', '.').Contains("NoActionBar"))
                        return false;
                    var parent = StyleParent(name);
                    name = parent;
                }
            }
            return !string.Equals(theme.ResolveAttributeValue(null, "windowActionBar"), "false", StringComparison.OrdinalIgnoreCase);
        }

        private static string StyleParent(string name)
        {
            var style = Android.Content.Res.Resources.Table.GetStyle(name);
            var parent = style?.Parent;
            return parent != null && parent.StartsWith("@style/", StringComparison.Ordinal) ? parent.Substring(7) : parent;
        }
    }

    public class ActionBar : Java.Lang.Object
    {
        private readonly AppCompatActivity _activity;
        private View _customView;

        internal ActionBar(AppCompatActivity activity)
        {
            _activity = activity;
        }

        /// <summary>Stand-in: the custom view shown in the bar (SetCustomView), or null.</summary>
        public View CustomView => _customView;

        public string Title { get; set; }

        public string Subtitle { get; set; }

        public bool IsShowing { get; private set; } = true;

        /// <summary>Stand-in: the display options set with SetDisplay...Enabled.</summary>
        public bool DisplayShowCustomEnabled { get; private set; }
        public bool DisplayShowHomeEnabled { get; private set; } = true;
        public bool DisplayHomeAsUpEnabled { get; private set; }
        public bool DisplayShowTitleEnabled { get; private set; } = true;

        public void SetCustomView(int resId) => SetCustomView(_activity.LayoutInflater.Inflate(resId, null));

        public void SetCustomView(View view)
        {
            var decor = _activity.Window.DecorView as ViewGroup;
            if (_customView != null)
                decor?.RemoveView(_customView);
            _customView = view;
            if (view != null)
                decor?.AddView(view, 0);
        }

        public void SetDisplayShowCustomEnabled(bool showCustom) => DisplayShowCustomEnabled = showCustom;

        public void SetDisplayShowHomeEnabled(bool showHome) => DisplayShowHomeEnabled = showHome;

        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) => DisplayHomeAsUpEnabled = showHomeAsUp;

        public void SetDisplayShowTitleEnabled(bool showTitle) => DisplayShowTitleEnabled = showTitle;

        public void Show() => IsShowing = true;

        public void Hide() => IsShowing = false;
    }
}
