/*
 * Android side of the notification token contract: reads the current Firebase instance token,
 * deletes the instance ID in the background to unenroll, names "Google" as the provider, and
 * reports whether the user allows this app's notifications. The application and logger come from
 * the constructor; the logger is used only when unenrolling fails.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using AndroidX.Core.App;
using Firebase.Iid;
using pribeRel.Services.Log.Contract;
using pribeRel.Services.Notifications.Contract;

namespace pribeRel.Services.Notifications.Droid
{
    public class TokenProviderService : ITokenProviderService
    {
        private readonly Android.App.Application _application;
        private readonly ILogger _logger;

        public TokenProviderService(Android.App.Application application, ILogger logger)
        {
            _application = application;
            _logger = logger;
        }

        public string CurrentToken
        {
            get
            {
                return FirebaseInstanceId.Instance.Token;
            }
        }

        public void UnenrollFromNotifications()
        {
            // Deletion runs on a background task and is not returned, so callers cannot await it
            // and the method returns at once.
            Task.Factory.StartNew(() => FirebaseInstanceId.Instance.DeleteInstanceId())
                .ContinueWith(t =>
                {
                    if (t.Exception != null)
                    {
                        _logger.Error(t.Exception.Message, t.Exception, "TPS000001", "UnenrollFromNotifications");
                    }
                }, TaskContinuationOptions.OnlyOnFaulted);
        }

        public string TokenProvider
        {
            get
            {
                return "Google";
            }
        }

        public bool NotificationsEnabled
        {
            get
            {
                // Checked afresh on each read, so a change in system settings shows on the next
                // read.
                return NotificationManagerCompat.From(_application).AreNotificationsEnabled();
            }
        }
    }
}
