// Stand-in for Firebase Instance ID (Xamarin.Firebase.Iid: Firebase.Iid.FirebaseInstanceId, FirebaseInstanceIdService): the device's push-messaging token.
// The token is generated, not fetched: stable for this machine and user (the same on every run) until DeleteInstanceId (or FirebaseDevice.RefreshToken) rotates it;
// then, as Firebase does, the app's FirebaseInstanceIdService subclass is started with the action com.google.firebase.INSTANCE_ID_EVENT and hears OnTokenRefresh (on the main looper).
// DEVICE INPUT: none needed; the host may call Firebase.Iid.FirebaseDevice.RefreshToken() to have the token rotate (as when Firebase renews it).
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Android.App;
using Android.Content;
using Android.OS;

namespace Firebase.Iid
{
    public class FirebaseInstanceId : Java.Lang.Object
    {
        private static readonly object Gate = new object();
        private static int _generation;

        private FirebaseInstanceId()
        {
        }

        public static FirebaseInstanceId Instance { get; } = new FirebaseInstanceId();

        /// <summary>The instance id (the first part of the token).</summary>
        public virtual string Id => Token.Substring(0, Token.IndexOf(':'));

        /// <summary>The registration token for push messages.</summary>
        public virtual string Token
        {
            get
            {
                int generation;
                lock (Gate) generation = _generation;
                return MakeToken(generation);
            }
        }

        /// <summary>Deletes the instance id and its token (blocking, like the Java call); a new token follows and the app's service hears OnTokenRefresh.</summary>
        public virtual void DeleteInstanceId()
        {
            lock (Gate) _generation++;
            FirebaseInstanceIdService.DispatchTokenRefresh();
        }

        private static string MakeToken(int generation)
        {
            using (var sha = SHA256.Create())
            {
                var seed = $"pribeRel-fcm|{System.Environment.MachineName}|{System.Environment.UserName}|{generation}";
                var bytes = Enumerable.Range(0, 4)
                    .SelectMany(i => sha.ComputeHash(Encoding.UTF8.GetBytes(seed + "|" + i)))
                    .ToArray();
                var text = Convert.ToBase64String(bytes).TrimEnd('=').Replace('+', '-').Replace('/', '_');
                return text.Substring(0, 11) + ":APA91b" + text.Substring(11, 134);
            }
        }

        internal static void Rotate()
        {
            lock (Gate) _generation++;
        }
    }

    /// <summary>The base of the app's service that hears of a new token. Started by the stand-in with the action com.google.firebase.INSTANCE_ID_EVENT.</summary>
    public class FirebaseInstanceIdService : Service
    {
        public const string ActionInstanceIdEvent = "com.google.firebase.INSTANCE_ID_EVENT";

        /// <summary>Called when the token changed; the app reads FirebaseInstanceId.Instance.Token here.</summary>
        public virtual void OnTokenRefresh()
        {
        }

        public override IBinder OnBind(Intent intent) => null;

        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            if (intent?.Action == ActionInstanceIdEvent)
                OnTokenRefresh();
            StopSelf(startId);
            return StartCommandResult.NotSticky;
        }

        /// <summary>Starts each FirebaseInstanceIdService of the app (from the main looper), as Firebase does when the token changes.</summary>
        internal static void DispatchTokenRefresh()
        {
            new Handler(Looper.MainLooper).Post(() =>
            {
                var context = Application.Context;
                if (context == null)
                    return;
                var services = context.GetType().Assembly.GetTypes()
                    .Where(type => typeof(FirebaseInstanceIdService).IsAssignableFrom(type) && !type.IsAbstract && type != typeof(FirebaseInstanceIdService));
                foreach (var service in services)
                {
                    var intent = new Intent(context, service);
                    intent.SetAction(ActionInstanceIdEvent);
                    context.StartService(intent);
                }
            });
        }
    }

    /// <summary>The device side of Firebase: lets the host have the token renewed.</summary>
    public static class FirebaseDevice
    {
        /// <summary>Renews the token (as Firebase may at any time); the app's service hears OnTokenRefresh on the main looper.</summary>
        public static void RefreshToken()
        {
            FirebaseInstanceId.Rotate();
            FirebaseInstanceIdService.DispatchTokenRefresh();
        }
    }
}
