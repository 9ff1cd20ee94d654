// Stand-in for Android.Views.ViewOutlineProvider (Mono.Android): views keep the provider; nothing casts a shadow here.
namespace Android.Views
{
    public abstract class ViewOutlineProvider : Java.Lang.Object
    {
        public abstract void GetOutline(View view, Android.Graphics.Outline outline);
    }
}
