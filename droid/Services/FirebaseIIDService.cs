/*
 * Android service for the Firebase instance-ID event; when the token is refreshed, it logs the new
 * token and tells the token registration manager that the token changed.
 */
using Android.App;
using Firebase.Iid;
using pribeRel.Presentation.Contract;
using pribeRel.Services.Log.Contract;

namespace pribeRel.Droid.Services
{
    [Service]
    [IntentFilter(new[] { "com.google.firebase.INSTANCE_ID_EVENT" })]
    public class FirebaseIIDService : FirebaseInstanceIdService
    {
        protected pribeRel.Services.Dependency.Contract.IDependencyService DependencyService =>
            ((BaseApplication)Application).DependencyService;

        public override void OnTokenRefresh()
        {
            var refreshedToken = FirebaseInstanceId.Instance.Token;
            // Each ?. skips its step when the dependency service or the resolved instance is null.
            DependencyService?.Resolve<ILogger>()?.Debug($"Got FCM token refresh: {refreshedToken}", nameof(OnTokenRefresh));
            DependencyService?.Resolve<ITokenRegistrationManager>()?.HandleTokenChanged();
        }
    }
}
