// Stand-in for Android.OS.IBinder and Binder (Mono.Android): a token that identifies something across the system (a window,
// a bound service); here just an object with an identity.
namespace Android.OS
{
    public interface IBinder : Runtime.IJavaObject
    {
    }

    public class Binder : Java.Lang.Object, IBinder
    {
        public Binder() { }
    }
}
