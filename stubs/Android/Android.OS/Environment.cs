// Stand-in for Android.OS.Environment (Mono.Android): the device's storage folders, here folders of this host.
namespace Android.OS
{
    public static class Environment
    {
        /// <summary>
        /// Android gives the system's /data folder here; this stub gives the app's own data folder.
        /// </summary>
        public static Java.IO.File DataDirectory => new Java.IO.File(Content.StandInStorage.Root);
    }
}
