// Stand-in for AndroidX.Core.App.ActivityCompat (Xamarin.AndroidX.Core): asks the person for runtime permissions. The answer
// (StandInDevice.PermissionAnswer, Granted unless the host says otherwise) comes back on the main loop to the activity's
// OnRequestPermissionsResult, the activity pausing and resuming around the system prompt as on a phone.
using Android.App;

namespace AndroidX.Core.App
{
    public class ActivityCompat : AndroidX.Core.Content.ContextCompat
    {
        protected ActivityCompat() { }

        public static void RequestPermissions(Activity activity, string[] permissions, int requestCode)
            => activity.RequestPermissions(permissions, requestCode);

        public static bool ShouldShowRequestPermissionRationale(Activity activity, string permission)
            => activity.ShouldShowRequestPermissionRationale(permission);
    }
}
