// Stand-in for AndroidX.Biometric (Xamarin.AndroidX.Biometric): BiometricManager (can this device authenticate?) and BiometricPrompt (the system fingerprint dialog),
// with the fingerprint the person at the device presents. The prompt shows as an AlertDialog (title, subtitle, the negative button) in the showing-dialogs list.
// DEVICE INPUT (the host sets it, e.g. for its command `fingerprint yes|no|cancel`): AndroidX.Biometric.BiometricDevice.Fingerprint (string):
//     yes    -> the prompt closes, OnAuthenticationSucceeded(AuthenticationResult)
//     no     -> OnAuthenticationFailed() and the prompt stays up for another try (as on a phone); the 5th "no" in a row ends it with OnAuthenticationError(ErrorLockout, ...)
//     cancel -> the prompt closes, OnAuthenticationError(ErrorNegativeButton, <negative button text>) (as does pressing the dialog's negative button)
//     back   -> the prompt closes, OnAuthenticationError(ErrorUserCanceled, ...) (as does the back key on the prompt: StandInDevice.PressBack cancels the dialog)
//   Set while a prompt is up (BiometricDevice.Current != null) it is read at once (on the main looper); set before, it waits for the next prompt.
//   Also: BiometricDevice.HasHardware (default true) and BiometricDevice.Enrolled (default true) decide BiometricManager.CanAuthenticate()
//   (BiometricSuccess, BiometricErrorNoHardware or BiometricErrorNoneEnrolled); a prompt on a device without them ends with OnAuthenticationError at once.
// Callbacks run through the executor the app passes to BiometricPrompt (ContextCompat.GetMainExecutor: the main looper), or on the main looper if none.
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using AndroidX.Fragment.App;
using Java.Util.Concurrent;

namespace AndroidX.Biometric
{
    /// <summary>The device side of biometrics: the fingerprint the person presents, and the prompt now up.</summary>
    public static class BiometricDevice
    {
        private static readonly object Gate = new object();
        private static string _fingerprint;

        /// <summary>DEVICE INPUT: the fingerprint presented to the next (or the showing) prompt: yes | no | cancel | back. Read once, then cleared.</summary>
        public static string Fingerprint
        {
            get { lock (Gate) return _fingerprint; }
            set
            {
                lock (Gate) _fingerprint = value;
                Current?.ScheduleFingerprint();
            }
        }

        /// <summary>DEVICE INPUT: whether the device has a fingerprint sensor (default true).</summary>
        public static bool HasHardware { get; set; } = true;

        /// <summary>DEVICE INPUT: whether a fingerprint is enrolled (default true).</summary>
        public static bool Enrolled { get; set; } = true;

        /// <summary>The prompt that is up, or null.</summary>
        public static BiometricPrompt Current { get; internal set; }

        /// <summary>What the last fingerprint did.</summary>
        public static string LastMessage { get; internal set; }

        internal static string TakeFingerprint()
        {
            lock (Gate)
            {
                var value = _fingerprint;
                _fingerprint = null;
                return value;
            }
        }
    }

    public class BiometricManager : Java.Lang.Object
    {
        public const int BiometricSuccess = 0;
        public const int BiometricErrorHwUnavailable = 1;
        public const int BiometricErrorNoneEnrolled = 11;
        public const int BiometricErrorNoHardware = 12;

        private BiometricManager()
        {
        }

        /// <summary>
        /// The context is ignored here, whereas AndroidX reads the device's biometric services from
        /// it.
        /// </summary>
        public static BiometricManager From(Context context) => new BiometricManager();

        /// <summary>BiometricSuccess when the device has a sensor and an enrolled fingerprint (BiometricDevice.HasHardware / Enrolled).</summary>
        public virtual int CanAuthenticate()
        {
            // This stub never returns BiometricErrorHwUnavailable, which AndroidX can return when
            // the sensor is busy or off.
            if (!BiometricDevice.HasHardware)
                return BiometricErrorNoHardware;
            if (!BiometricDevice.Enrolled)
                return BiometricErrorNoneEnrolled;
            return BiometricSuccess;
        }
    }

    public class BiometricPrompt : Java.Lang.Object
    {
        public const int AuthenticationResultTypeBiometric = 2;

        public const int ErrorHwUnavailable = 1;
        public const int ErrorUnableToProcess = 2;
        public const int ErrorTimeout = 3;
        public const int ErrorNoSpace = 4;
        public const int ErrorCanceled = 5;
        public const int ErrorLockout = 7;
        public const int ErrorVendor = 8;
        public const int ErrorLockoutPermanent = 9;
        public const int ErrorUserCanceled = 10;
        public const int ErrorNoBiometrics = 11;
        public const int ErrorHwNotPresent = 12;
        public const int ErrorNegativeButton = 13;

        private const int AttemptsBeforeLockout = 5;

        private readonly FragmentActivity _activity;
        private readonly IExecutor _executor;
        private readonly AuthenticationCallback _callback;
        private AlertDialog _dialog;
        private PromptInfo _info;
        private int _failures;
        private bool _showing;
        private bool _scheduled;

        public BiometricPrompt(FragmentActivity fragmentActivity, IExecutor executor, AuthenticationCallback callback)
        {
            _activity = fragmentActivity ?? throw new ArgumentNullException(nameof(fragmentActivity));
            // A null executor is accepted here and falls back to the main looper, whereas AndroidX
            // throws on a null executor.
            _executor = executor;
            _callback = callback ?? throw new ArgumentNullException(nameof(callback));
        }

        public BiometricPrompt(FragmentActivity fragmentActivity, AuthenticationCallback callback)
            : this(fragmentActivity, null, callback)
        {
        }

        /// <summary>The prompt's texts while it is up.</summary>
        public PromptInfo Info => _info;

        /// <summary>Shows the prompt and waits for the fingerprint (BiometricDevice.Fingerprint).</summary>
        public virtual void Authenticate(PromptInfo info)
        {
            _info = info ?? throw new ArgumentNullException(nameof(info));
            var previous = BiometricDevice.Current;
            if (previous != null && !ReferenceEquals(previous, this))
                previous.Close(() => previous._callback.OnAuthenticationError(ErrorCanceled, new Java.Lang.String("Authentication cancelled.")));

            var status = BiometricManager.From(_activity).CanAuthenticate();
            if (status != BiometricManager.BiometricSuccess)
            {
                var code = status == BiometricManager.BiometricErrorNoneEnrolled ? ErrorNoBiometrics : ErrorHwNotPresent;
                var text = status == BiometricManager.BiometricErrorNoneEnrolled ? "No fingerprints enrolled." : "This device does not have a fingerprint sensor.";
                Dispatch(() => _callback.OnAuthenticationError(code, new Java.Lang.String(text)));
                return;
            }

            _failures = 0;
            _showing = true;
            BiometricDevice.Current = this;
            var builder = new AlertDialog.Builder(_activity);
            builder.SetTitle(info.Title ?? string.Empty);
            builder.SetMessage(string.Join("\n", new[] { info.Subtitle, info.Description, "Touch the fingerprint sensor" }.Where(s => !string.IsNullOrEmpty(s))));
            builder.SetNegativeButton(info.NegativeButtonText ?? "Cancel", (sender, args) => Present("cancel"));
            builder.SetCancelable(true);
            _dialog = builder.Create();
            _dialog.CancelEvent += (sender, args) => Present("back");
            _dialog.Show();
            ScheduleFingerprint();
        }

        /// <summary>Closes the prompt; the app hears OnAuthenticationError(ErrorCanceled).</summary>
        public virtual void CancelAuthentication()
        {
            if (_showing)
                Close(() => _callback.OnAuthenticationError(ErrorCanceled, new Java.Lang.String("Authentication cancelled.")));
        }

        internal void ScheduleFingerprint()
        {
            if (!_showing || _scheduled || BiometricDevice.Fingerprint == null)
                return;
            _scheduled = true;
            new Handler(Looper.MainLooper).Post(() =>
            {
                _scheduled = false;
                if (!_showing)
                    return;
                var value = BiometricDevice.TakeFingerprint();
                if (value != null)
                    Present(value);
            });
        }

        private void Present(string fingerprint)
        {
            if (!_showing)
                return;
            switch ((fingerprint ?? string.Empty).Trim().ToLowerInvariant())
            {
                case "yes":
                    BiometricDevice.LastMessage = "fingerprint recognised";
                    var result = new AuthenticationResult(AuthenticationResultTypeBiometric);
                    Close(() => _callback.OnAuthenticationSucceeded(result));
                    break;
                case "no":
                    _failures++;
                    if (_failures >= AttemptsBeforeLockout)
                    {
                        BiometricDevice.LastMessage = "fingerprint not recognised; too many attempts";
                        Dispatch(() => _callback.OnAuthenticationFailed());
                        Close(() => _callback.OnAuthenticationError(ErrorLockout, new Java.Lang.String("Too many attempts. Try again later.")));
                    }
                    else
                    {
                        BiometricDevice.LastMessage = "fingerprint not recognised";
                        Dispatch(() => _callback.OnAuthenticationFailed());
                    }
                    break;
                case "back":
                    // The back key (or a touch outside) closes the system prompt: the user cancelled.
                    BiometricDevice.LastMessage = "prompt closed with the back key";
                    Close(() => _callback.OnAuthenticationError(ErrorUserCanceled, new Java.Lang.String("Fingerprint operation cancelled by user.")));
                    break;
                case "cancel":
                    BiometricDevice.LastMessage = "prompt cancelled";
                    var negative = _info?.NegativeButtonText ?? "Cancel";
                    Close(() => _callback.OnAuthenticationError(ErrorNegativeButton, new Java.Lang.String(negative)));
                    break;
                default:
                    BiometricDevice.LastMessage = $"unknown fingerprint '{fingerprint}' (yes | no | cancel | back)";
                    break;
            }
        }

        private void Close(Action callback)
        {
            _showing = false;
            if (ReferenceEquals(BiometricDevice.Current, this))
                BiometricDevice.Current = null;
            var dialog = _dialog;
            _dialog = null;
            dialog?.Dismiss();
            Dispatch(callback);
        }

        private void Dispatch(Action action)
        {
            if (_executor != null)
                _executor.Execute(new Java.Lang.Runnable(action));
            else
                new Handler(Looper.MainLooper).Post(action);
        }

        /// <summary>The texts of the prompt.</summary>
        public class PromptInfo : Java.Lang.Object
        {
            internal PromptInfo(string title, string subtitle, string description, string negativeButtonText)
            {
                Title = title;
                Subtitle = subtitle;
                Description = description;
                NegativeButtonText = negativeButtonText;
            }

            public string Title { get; }

            public string Subtitle { get; }

            public string Description { get; }

            public string NegativeButtonText { get; }

            public class Builder : Java.Lang.Object
            {
                private string _title;
                private string _subtitle;
                private string _description;
                private string _negativeButtonText;

                public Builder SetTitle(string title)
                {
                    _title = title;
                    return this;
                }

                public Builder SetSubtitle(string subtitle)
                {
                    _subtitle = subtitle;
                    return this;
                }

                public Builder SetDescription(string description)
                {
                    _description = description;
                    return this;
                }

                public Builder SetNegativeButtonText(string negativeButtonText)
                {
                    _negativeButtonText = negativeButtonText;
                    return this;
                }

                public PromptInfo Build()
                {
                    if (string.IsNullOrEmpty(_title))
                        throw new ArgumentException("Title must be set and non-empty.");
                    if (string.IsNullOrEmpty(_negativeButtonText))
                        throw new ArgumentException("Negative text must be set and non-empty.");
                    return new PromptInfo(_title, _subtitle, _description, _negativeButtonText);
                }
            }
        }

        /// <summary>What a successful authentication hands back.</summary>
        public class AuthenticationResult : Java.Lang.Object
        {
            internal AuthenticationResult(int authenticationType)
            {
                AuthenticationType = authenticationType;
            }

            public int AuthenticationType { get; }
        }

        /// <summary>The app's callbacks; each does nothing unless overridden.</summary>
        public abstract class AuthenticationCallback : Java.Lang.Object
        {
            public virtual void OnAuthenticationError(int errorCode, Java.Lang.ICharSequence errString)
            {
            }

            public virtual void OnAuthenticationFailed()
            {
            }

            public virtual void OnAuthenticationSucceeded(AuthenticationResult result)
            {
            }
        }
    }
}
