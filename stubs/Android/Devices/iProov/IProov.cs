// Stand-in for the iProov Android SDK binding (iProov.Android: IProov with Launch, the listener, Options, the results, the exceptions): a face-liveness capture
// whose outcome the person at the device enters. IProov.Launch opens the capture screen (iProov.Android.IProovCaptureActivity); callbacks run on the main looper.
// DEVICE INPUT (the host sets it, e.g. for its command `liveness pass|other|fail|error`): iProov.Android.IProovDevice.Outcome (string):
//     pass                  -> OnProcessing(0.5), OnProcessing(1.0), then OnSuccess(SuccessResult: Token = the launch token, Frame = a captured frame bitmap)
//     other                 -> the same, a live face but another person's: Token = the token of that face's capture (not the launch token), Frame its frame
//     fail[:FEEDBACK_CODE]  -> OnFailure(FailureResult: FeedbackCode, default "ambiguous_outcome"; e.g. fail:lighting_too_dark, fail:motion_too_much_movement)
//     error[:KIND]          -> OnError(IProovException), KIND = unexpected (default) | camera | camera_permission | network | server | unsupported_device | capture_already_active
//     cancel                -> OnCancelled() (as does the back key on the capture screen)
//   Set while the capture screen is up (IProovDevice.Current != null) it is read at once (on the main looper); set before, it waits for the next capture.
//   The capture screen closes before the outcome callback, as the real SDK's does.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Runtime;

namespace iProov.Android
{
    /// <summary>The screen orientation of the capture.</summary>
    public enum Orientation
    {
        Portrait,
        Landscape,
        ReversePortrait,
        ReverseLandscape
    }

    public static class IProov
    {
        private static readonly List<IListener> Listeners = new List<IListener>();

        /// <summary>The look of the face in the capture.</summary>
        public enum Filter
        {
            Classic,
            Shaded,
            Vibrant
        }

        /// <summary>Registers a listener for the callbacks of captures.</summary>
        public static void RegisterListener(IListener listener)
        {
            if (listener == null)
                return;
            lock (Listeners)
            {
                if (!Listeners.Contains(listener))
                    Listeners.Add(listener);
            }
        }

        public static void UnregisterListener(IListener listener)
        {
            if (listener == null)
                return;
            lock (Listeners)
                Listeners.Remove(listener);
        }

        /// <summary>Starts a capture: opens the capture screen over the given context; the outcome comes to the registered listeners.</summary>
        public static void Launch(global::Android.Content.Context context, string streamingUrl, string token, Options options)
        {
            if (context == null)
                throw new ArgumentNullException(nameof(context));
            if (IProovDevice.Session != null)
                throw new CaptureAlreadyActiveException("A capture is already in progress.");
            if (string.IsNullOrEmpty(streamingUrl) || string.IsNullOrEmpty(token))
                throw new UnexpectedErrorException("A streaming URL and a token are needed to start a capture.");

            // This stub makes no connection to streamingUrl, here or later, unlike iProov, whose
            // capture streams to that URL. The outcome comes from IProovDevice.Outcome instead.
            IProovDevice.Session = new IProovDevice.CaptureSession(streamingUrl, token, options ?? new Options());
            var intent = new global::Android.Content.Intent(context, typeof(IProovCaptureActivity));
            context.StartActivity(intent);
        }

        internal static IListener[] CurrentListeners()
        {
            lock (Listeners)
                return Listeners.ToArray();
        }

        /// <summary>The callbacks of a capture (run on the main thread).</summary>
        public interface IListener : IJavaObject
        {
            void OnConnecting();

            void OnConnected();

            void OnProcessing(double progress, string message);

            void OnSuccess(SuccessResult result);

            void OnFailure(FailureResult result);

            void OnCancelled();

            void OnError(IProovException error);
        }

        /// <summary>A capture that passed: the token to validate on the server and the frame captured.</summary>
        public class SuccessResult : Java.Lang.Object
        {
            public SuccessResult(string token, global::Android.Graphics.Bitmap frame)
            {
                Token = token;
                Frame = frame;
            }

            public string Token { get; }

            public global::Android.Graphics.Bitmap Frame { get; }
        }

        /// <summary>A capture that did not pass: the reason as a feedback code.</summary>
        public class FailureResult : Java.Lang.Object
        {
            public FailureResult(string token, string feedbackCode, string reason)
            {
                Token = token;
                FeedbackCode = feedbackCode;
                Reason = reason;
            }

            public string Token { get; }

            public string FeedbackCode { get; }

            public string Reason { get; }
        }

        /// <summary>The options of a capture (what the app sets).</summary>
        public class Options : Java.Lang.Object
        {
            /// <summary>
            /// In this stub nothing reads the options after Launch stores them, unlike iProov,
            /// which styles its capture screen and sets up its network connection from them.
            /// </summary>
            public UI Ui { get; set; } = new UI();

            public NetworkOptions Network { get; set; } = new NetworkOptions();

            public class UI : Java.Lang.Object
            {
                public Filter Filter { get; set; } = Filter.Shaded;

                public global::Android.Graphics.Color LineColor { get; set; }

                public global::Android.Graphics.Color BackgroundColor { get; set; }

                public string Title { get; set; }

                public bool EnableScreenshots { get; set; }

                public Orientation Orientation { get; set; } = Orientation.Portrait;

                public int FontResource { get; set; }

                public GenuinePresenceAssuranceOptions GenuinePresenceAssurance { get; set; } = new GenuinePresenceAssuranceOptions();

                public LivenessAssuranceOptions LivenessAssurance { get; set; } = new LivenessAssuranceOptions();

                public class GenuinePresenceAssuranceOptions : Java.Lang.Object
                {
                    public global::Android.Graphics.Color NotReadyTintColor { get; set; }

                    public global::Android.Graphics.Color ReadyTintColor { get; set; }

                    public bool AutoStartDisabled { get; set; }
                }

                public class LivenessAssuranceOptions : Java.Lang.Object
                {
                    public global::Android.Graphics.Color PrimaryTintColor { get; set; }
                }
            }

            public class NetworkOptions : Java.Lang.Object
            {
                /// <summary>Raw resource ids of the certificates to pin.</summary>
                public int[] Certificates { get; set; } = Array.Empty<int>();

                public int TimeoutSecs { get; set; } = 10;
            }
        }
    }

    /// <summary>The base of the errors a capture can end with.</summary>
    public class IProovException : Java.Lang.Exception
    {
        public IProovException(string message) : base(message)
        {
        }

        public string Reason => Message;
    }

    public class CameraException : IProovException
    {
        public CameraException(string message) : base(message) { }
    }

    public class CameraPermissionException : IProovException
    {
        public CameraPermissionException(string message) : base(message) { }
    }

    public class CaptureAlreadyActiveException : IProovException
    {
        public CaptureAlreadyActiveException(string message) : base(message) { }
    }

    public class NetworkException : IProovException
    {
        public NetworkException(string message) : base(message) { }
    }

    public class ServerException : IProovException
    {
        public ServerException(string message) : base(message) { }
    }

    public class UnexpectedErrorException : IProovException
    {
        public UnexpectedErrorException(string message) : base(message) { }
    }

    public class UnsupportedDeviceException : IProovException
    {
        public UnsupportedDeviceException(string message) : base(message) { }
    }
}
