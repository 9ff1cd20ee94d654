// Stand-in for the iProov SDK's capture screen (the camera activity IProov.Launch opens) and for the face in front of it: the person at the device enters the outcome.
// DEVICE INPUT: iProov.Android.IProovDevice.Outcome (string) = pass | other | fail[:FEEDBACK_CODE] | error[:KIND] | cancel (see IProov.cs). Read once, then cleared.
// The face in front of the camera is the identity's own for pass, another person's for other: a capture of another face gets a token
// of its own (not the launch token the server handed out for the identity), so the server can't match it.
using System;
using Android.App;
using Android.Graphics;
using Android.OS;

namespace iProov.Android
{
    /// <summary>The device side of iProov: the outcome the person enters, and the capture now on screen.</summary>
    public static class IProovDevice
    {
        private static readonly object Gate = new object();
        private static string _outcome;

        /// <summary>DEVICE INPUT: the outcome of the next (or the running) capture: pass | other | fail[:code] | error[:kind] | cancel.</summary>
        public static string Outcome
        {
            get { lock (Gate) return _outcome; }
            set
            {
                lock (Gate) _outcome = value;
                Current?.ScheduleOutcome();
            }
        }

        /// <summary>The capture screen on screen, or null.</summary>
        public static IProovCaptureActivity Current { get; internal set; }

        /// <summary>The capture in progress (from Launch until its outcome), or null.</summary>
        public static CaptureSession Session { get; internal set; }

        /// <summary>What the last capture ended with.</summary>
        public static string LastMessage { get; internal set; }

        internal static string TakeOutcome()
        {
            lock (Gate)
            {
                var outcome = _outcome;
                _outcome = null;
                return outcome;
            }
        }

        /// <summary>What a capture was started with.</summary>
        public sealed class CaptureSession
        {
            internal CaptureSession(string streamingUrl, string token, IProov.Options options)
            {
                StreamingUrl = streamingUrl;
                Token = token;
                Options = options;
            }

            public string StreamingUrl { get; }

            public string Token { get; }

            public IProov.Options Options { get; }
        }
    }

    /// <summary>The full-screen face capture. Tells the listeners it connects when it comes up, then waits for IProovDevice.Outcome.</summary>
    public class IProovCaptureActivity : Activity
    {
        private bool _connected;
        private bool _resumed;
        private bool _scheduled;
        private bool _done;

        /// <summary>What the screen asks of the person.</summary>
        public string Prompt => "iProov face capture: look at the camera (liveness pass | other | fail[:feedback_code] | error[:kind] | cancel)";

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Title = Prompt;
            IProovDevice.Current = this;
        }

        protected override void OnResume()
        {
            base.OnResume();
            _resumed = true;
            IProovDevice.Current = this;
            // OnConnecting and OnConnected follow each other at once here, with no network step
            // between them, unlike iProov, which reports them around its connection to the
            // streaming server.
            if (!_connected)
            {
                _connected = true;
                Notify(listener => listener.OnConnecting());
                Notify(listener => listener.OnConnected());
            }
            ScheduleOutcome();
        }

        protected override void OnPause()
        {
            _resumed = false;
            base.OnPause();
        }

        public override void OnBackPressed()
        {
            End("cancel");
        }

        protected override void OnDestroy()
        {
            if (ReferenceEquals(IProovDevice.Current, this))
                IProovDevice.Current = null;
            if (!_done)
            {
                // Closed without an outcome (e.g. finished from outside): the capture is over.
                _done = true;
                IProovDevice.Session = null;
            }
            base.OnDestroy();
        }

        internal void ScheduleOutcome()
        {
            if (_done || _scheduled || IProovDevice.Outcome == null)
                return;
            _scheduled = true;
            new Handler(Looper.MainLooper).Post(() =>
            {
                _scheduled = false;
                if (_done || !_resumed)
                    return;
                var outcome = IProovDevice.TakeOutcome();
                if (outcome != null)
                    End(outcome);
            });
        }

        private void End(string outcome)
        {
            if (_done)
                return;
            var session = IProovDevice.Session;
            var token = session?.Token;
            var text = (outcome ?? string.Empty).Trim();
            var colon = text.IndexOf(':');
            var word = (colon < 0 ? text : text.Substring(0, colon)).Trim().ToLowerInvariant();
            var detail = colon < 0 ? null : text.Substring(colon + 1).Trim();

            Action<IProov.IListener> callback;
            switch (word)
            {
                case "pass":
                case "other":
                    var result = word == "pass" ? new IProov.SuccessResult(token, CaptureFrame(Color.Gray))
                        : new IProov.SuccessResult(OtherFaceToken(token), CaptureFrame(Color.DarkGray));
                    Notify(listener => listener.OnProcessing(0.5, "Processing..."));
                    Notify(listener => listener.OnProcessing(1.0, "Processing..."));
                    callback = listener => listener.OnSuccess(result);
                    break;
                case "fail":
                    var code = string.IsNullOrEmpty(detail) ? "ambiguous_outcome" : detail;
                    var failure = new IProov.FailureResult(token, code, code.Replace('_', ' '));
                    Notify(listener => listener.OnProcessing(1.0, "Processing..."));
                    callback = listener => listener.OnFailure(failure);
                    break;
                case "error":
                    var error = CreateError(detail);
                    callback = listener => listener.OnError(error);
                    break;
                case "cancel":
                    callback = listener => listener.OnCancelled();
                    break;
                default:
                    IProovDevice.LastMessage = $"unknown liveness outcome '{outcome}' (pass | other | fail[:code] | error[:kind] | cancel)";
                    return;
            }

            _done = true;
            IProovDevice.Session = null;
            IProovDevice.LastMessage = "capture ended: " + text;
            Finish();
            Notify(callback);
        }

        private static IProovException CreateError(string kind)
        {
            switch ((kind ?? string.Empty).ToLowerInvariant())
            {
                case "camera":
                    return new CameraException("The camera could not be used.");
                case "camera_permission":
                    return new CameraPermissionException("The camera permission was denied.");
                case "network":
                    return new NetworkException("The network connection failed.");
                case "server":
                    return new ServerException("The server reported an error.");
                case "unsupported_device":
                    return new UnsupportedDeviceException("This device is not supported.");
                case "capture_already_active":
                    return new CaptureAlreadyActiveException("A capture is already in progress.");
                default:
                    return new UnexpectedErrorException("An unexpected error occurred.");
            }
        }

        /// <summary>The frame the camera captured: a small image of the face's shade.</summary>
        private static Bitmap CaptureFrame(Color face)
        {
            // This stub's frame is a flat 48x64 bitmap of one colour, unlike iProov's, which is an
            // image taken by the camera.
            var frame = Bitmap.CreateBitmap(48, 64, Bitmap.Config.Argb8888);
            frame.EraseColor(face);
            return frame;
        }

        /// <summary>The token of a capture of another person's face: its own, made from the launch token and that face.</summary>
        private static string OtherFaceToken(string launchToken)
        {
            using (var sha = System.Security.Cryptography.SHA256.Create())
                return Convert.ToHexString(sha.ComputeHash(System.Text.Encoding.UTF8.GetBytes(launchToken + "|another face"))).ToLowerInvariant();
        }

        /// <summary>Runs a callback for each registered listener on the main looper, in order.</summary>
        private static void Notify(Action<IProov.IListener> callback)
        {
            new Handler(Looper.MainLooper).Post(() =>
            {
                foreach (var listener in IProov.CurrentListeners())
                    callback(listener);
            });
        }
    }
}
