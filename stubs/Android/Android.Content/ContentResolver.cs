// Stand-in for Android.Content.ContentResolver (Mono.Android): the app only hands it to Android.Provider.Settings.
namespace Android.Content
{
    public class ContentResolver : Java.Lang.Object
    {
        internal ContentResolver() { }
    }
}
