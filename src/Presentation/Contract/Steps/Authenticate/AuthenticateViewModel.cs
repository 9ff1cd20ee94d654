/*
 * Drives the login screen: a password entry, an optional biometric unlock, a forgotten-password
 * button and a lockout countdown. PasswordStatus records when a lockout length was reported and
 * computes the time left. The view model reads it once in the constructor to set DisplayLockout,
 * then every 500 ms from a repeating timer that republishes DisplayLockout plus hours, minutes and
 * seconds strings. Cleanup must be called to stop that timer. UseBiometrics and IsValid combine
 * the biometrics flag, the user's cancellation and the lockout, so during a lockout validity rests
 * on the password input alone.
 */
using System.Collections.Generic;
using System.Threading;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Controls;
using pribeRel.Presentation.Contract.Inputs;
using pribeRel.Presentation.Contract.Inputs.Password;
using pribeRel.Services.Date;
using pribeRel.Services.Date.Extensions;
using Timer = System.Timers.Timer;

namespace pribeRel.Presentation.Contract.Steps.Authenticate
{
    public class AuthenticateViewModel : NotificationStepViewModel
    {
        public const string LoginButtonText = "Submit";
        public const string AlertIconDescription = "Alert";
        public LabelControl LockoutLabel { get; }
        private bool _useBiometrics;

        private bool _isUserLockedOut;
        private string _lockoutTime;
        private string _lockoutHours;
        private string _lockoutMinutes;
        private string _lockoutSeconds;

        /// <summary>
        /// Repeating timer that refreshes the countdown; it is started in the constructor and
        /// stopped only in Cleanup.
        /// </summary>
        private readonly Timer _timer;
        private const int LockoutRefreshInterval = 500;

        private readonly string _lockoutText = "Your account is currently locked because of too many failed attempts.<br/><br/>Try again in";
        private readonly string _hoursLabel = "HOURS";
        private readonly string _minutesLabel = "MINUTES"; 
        private readonly string _secondsLabel = "SECONDS";

        protected override string StepName { get; } = "login";

        public override string ScreenName => "Login Screen";

        /// <summary>
        /// Reads LockoutRemaining on each access, so the text reflects the time left when it is
        /// asked for, not when the screen was built.
        /// </summary>
        public string LockoutDescription => "Your account is currently locked for " + PasswordStatus.LockoutRemaining.TimeDescription() + " because of too many failed attempts.";

        public ResourceImageControl AuGovernmentLogo { get; }
        public ResourceImageControl PribeRelLogo { get; }
        public LabelControl TimerHoursLabel { get; }
        public LabelControl TimerMinutesLabel { get; }
        public LabelControl TimerSecondsLabel { get; }

        public LabelledButtonControl BiometricLoginButton { get; }
        public LabelledButtonControl LoginButton { get; }
        public LabelledButtonControl ForgottenPasswordButton { get; }

        /// <summary>
        /// True only when biometrics were enabled at construction, the user has not cancelled them,
        /// and no lockout is showing. It is recomputed on every read, so it follows DisplayLockout
        /// as the timer changes it.
        /// </summary>
        public bool UseBiometrics => _useBiometrics && 
                                     !IsBiometricsCancelled &&
                                     !DisplayLockout;
        public bool IsBiometricsCancelled { get; set; }
        public bool DisplayLockout
        {
            get => _isUserLockedOut;
            private set => Set(ref _isUserLockedOut, value);
        }

        public string LockoutTime
        {
            get => _lockoutTime;
            private set => Set(ref _lockoutTime, value);
        }

        public string LockoutHours
        {
            get => _lockoutHours;
            private set => Set(ref _lockoutHours, value);
        }

        public string LockoutMinutes
        {
            get => _lockoutMinutes;
            private set => Set(ref _lockoutMinutes, value);
        }

        public string LockoutSeconds
        {
            get => _lockoutSeconds;
            private set => Set(ref _lockoutSeconds, value);
        }

        /// <summary>
        /// The same object the caller passed in, so later UpdateStatus calls on it are picked up by
        /// the next timer tick; nothing here caches the remaining time.
        /// </summary>
        public PasswordStatus PasswordStatus { get; private set; }

        public PasswordExistingEntryInput PasswordInput { get; }

        public AuthenticateViewModel(INavigationMediator navigationMediator, IAuthenticateStep step, bool useBiometrics, PasswordStatus passwordStatus) :
            base(navigationMediator)
        {
            PasswordInput = new PasswordExistingEntryInput("Enter password", CreateLocatorIdentifier("password"), ScreenName);
            Inputs = new List<IInput>
            {
                PasswordInput
            };

            _useBiometrics = useBiometrics;
            PasswordStatus = passwordStatus;

            // Sets the lockout flag at once so the screen does not wait for the first tick. The
            // countdown strings stay null until that tick, up to 500 ms later.
            var lockoutRemaining = PasswordStatus.LockoutRemaining;
            DisplayLockout = lockoutRemaining > System.TimeSpan.Zero;

            // The timer is created disabled and started only after Elapsed is attached, so no tick
            // can arrive before the handler exists.
            _timer = new Timer
            {
                Interval = LockoutRefreshInterval,
                AutoReset = true,
                Enabled = false
            };
            _timer.Elapsed += OnTimerElapsed;
            _timer.Start();

            AuGovernmentLogo = new ResourceImageControl(CreateLocatorIdentifier("atologo"), "Australian Government logo");
            PribeRelLogo = new ResourceImageControl(CreateLocatorIdentifier("priberellogo"), "pribeRel logo");
            LockoutLabel = new LabelControl(_lockoutText, CreateLocatorIdentifier("LockoutLabel"));
            TimerHoursLabel = new LabelControl(_hoursLabel, CreateLocatorIdentifier("HoursLabel"));
            TimerMinutesLabel = new LabelControl(_minutesLabel, CreateLocatorIdentifier("MinutesLabel"));
            TimerSecondsLabel = new LabelControl(_secondsLabel, CreateLocatorIdentifier("SecondsLabel"));

            BiometricLoginButton = new LabelledButtonControl(
                navigationMediator,
                step.LoginWithBiometry,
                "Unlock",
                CreateLocatorIdentifier("onBiometricAuthentication"), "Button");

            LoginButton = new LabelledButtonControl(
                navigationMediator,
                step.LoginWithPassword,
                "Login",
                CreateLocatorIdentifier("login"),
                "Logs in to account");

            ForgottenPasswordButton = new LabelledButtonControl(
                navigationMediator,
                step.ResetPassword,
                "I forgot my password",
                CreateLocatorIdentifier("iforgotmypassword"),
                "Resets app");
        }

        /// <summary>
        /// Stops the timer and detaches the handler before the base cleanup; without this the timer
        /// keeps firing and calling into this view model.
        /// </summary>
        public override void Cleanup()
        {
            _timer.Stop();
            _timer.Elapsed -= OnTimerElapsed;
            base.Cleanup();
        }

        /// <summary>
        /// Reads the remaining time once and derives every published value from that single
        /// reading, so the flag and the digits agree. Example: 1 h 5 min 9 s left gives "01", "05"
        /// and "09", and LockoutTime "01:05:09". Once the lockout ends, every part becomes "00" and
        /// DisplayLockout becomes false.
        /// </summary>
        private void OnTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            var lockoutRemaining = PasswordStatus.LockoutRemaining;

            DisplayLockout = lockoutRemaining > System.TimeSpan.Zero;
            // Hours is the TimeSpan hours component, not total hours, padded to two digits.
            LockoutHours = lockoutRemaining.Hours.ToString("00") ?? "";
            LockoutMinutes = lockoutRemaining.Minutes.ToString("00") ?? "";
            LockoutSeconds = lockoutRemaining.Seconds.ToString("00") ?? "";
            LockoutTime = LockoutHours + ":" + LockoutMinutes + ":" + LockoutSeconds;
        }

        //Biometrics or password is valid.
        public override bool IsValid()
        {
            // While UseBiometrics is true the password input is not checked at all. A lockout or a
            // cancellation turns it off, and then the base validation decides.
            return UseBiometrics || base.IsValid();
        }


    }

    /// <summary>
    /// Holds the attempt count and lockout length supplied by the caller, plus the moment they were
    /// recorded; the remaining lockout is computed on demand rather than stored.
    /// </summary>
    public class PasswordStatus
    {
        private System.DateTime _dateStarted;

        public PasswordStatus(int attemptsRemaining, int lockoutDuration)
        {
            AttemptsRemaining = attemptsRemaining;
            LockoutDuration = lockoutDuration;
            // The clock starts when this object is created, so the lockout duration counts from
            // here.
            _dateStarted = ServerDateTime.UtcNow;
        }

        /// <summary>
        /// Replaces both values and restarts the clock, so a repeated lockout counts its full
        /// duration from this call.
        /// </summary>
        public void UpdateStatus(int attemptsRemaining, int lockoutDuration)
        {
            AttemptsRemaining = attemptsRemaining;
            LockoutDuration = lockoutDuration;
            _dateStarted = ServerDateTime.UtcNow;
        }

        public int AttemptsRemaining { get; private set; }

        public int LockoutDuration { get; private set; }

        public System.TimeSpan LockoutRemaining
        {
            get
            {
                // LockoutDuration is taken as milliseconds. Example: 300000 ms recorded two
                // minutes ago leaves 3 minutes. After five minutes the difference goes negative
                // and is clamped to zero, so callers never see a negative span. A duration of 0
                // gives zero at once.
                var lockoutLength = System.TimeSpan.FromMilliseconds(LockoutDuration);
                var remainingTime = (_dateStarted + lockoutLength) - ServerDateTime.UtcNow;
                return remainingTime.Ticks < 0 ? System.TimeSpan.Zero : remainingTime;
            }
        }
    }
}
