// Stand-in for Android.Views.ContextThemeWrapper (Mono.Android): a context whose theme is its base context's theme with one
// more style applied on top (views made with it read their styled attributes through that theme).
using Android.Content;
using Android.Content.Res;

namespace Android.Views
{
    public class ContextThemeWrapper : ContextWrapper
    {
        private Resources.Theme _theme;

        public ContextThemeWrapper(Context @base, int themeResId) : base(@base)
        {
            ThemeResId = themeResId;
        }

        /// <summary>Stand-in: the style this wrapper adds.</summary>
        public int ThemeResId { get; }

        public override Resources.Theme Theme
        {
            get
            {
                if (_theme == null)
                {
                    _theme = Resources.NewTheme();
                    _theme.SetTo(BaseContext.Theme);
                    _theme.ApplyStyle(ThemeResId, true);
                }
                return _theme;
            }
        }
    }
}
