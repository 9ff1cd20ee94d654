/*
 * Runs the sign-in screen, which offers either a biometric prompt or a password form and shows a
 * lockout countdown. OnViewModelLoaded looks up the views and gives the lockout view this
 * activity's view model. OnResume then decides between the biometric prompt and the form. The
 * prompt's outcome comes back through AuthenticationCallback into OnAuthentication, which either
 * runs the biometric login command or shows the form and sets IsBiometricsCancelled, so later
 * resumes skip the prompt. Bindings on DisplayLockout and LockoutTime call OnLockoutStatusChanged
 * and OnTimerChanged, which redraw on the UI thread. _activityIsVisible, set in OnResume and
 * cleared in OnPause, controls whether lockout announcements are sent.
 */
using System;
using Android.App;
using GalaSoft.MvvmLight.Helpers;
using Android.Content.PM;
using Android.Widget;
using pribeRel.Presentation.Contract.Steps.Authenticate;
using pribeRel.Presentation.Contract;
using pribeRel.Services.LocalAuthentication.Droid;
using pribeRel.Services.LocalAuthentication;
using AndroidX.Fragment.App;
using Android.Content;
using Android.Text.Method;
using pribeRel.Droid.Views;
using AndroidX.Biometric;
using Android.Views;
using Android.Views.Accessibility;
using Google.Android.Material.TextField;
using pribeRel.Droid.Events.Keyboard;

namespace pribeRel.Droid.Steps.Authenticate
{
    [Activity(Label = "pribeRel", Theme = "@style/pribeRel.Theme.Launch", WindowSoftInputMode = SoftInput.StateHidden, ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = Android.Content.PM.ConfigChanges.FontScale)]
    public class AuthenticateActivity : NotificationStepActivity<AuthenticateViewModel>
    {
        #region Private Fields

        private ImageView _auGovLogo;
        private ImageView _pribeRelLogo;
        private View _passwordContainer;
        private AuthenticateLockoutView _lockoutView;
        private Button _loginButton;
        private TextInputEditText _passwordTextField;
        private TextView _passwordErrorLabel;
        private TextView _forgotPassword;
        private TextViewHTML _lockoutMessage;
        private TextView _hoursValue;
        private TextView _hoursLabel;
        private TextView _minutesValue;
        private TextView _minutesLabel;
        private TextView _secondsValue;
        private TextView _secondsLabel;
        /// <summary>
        /// A new manager is built on each resume that shows the prompt; the field is null until the
        /// first one.
        /// </summary>
        private PribeRelBiometricManager _biometricManager;
        /// <summary>
        /// True from OnResume until OnPause; AnnounceLockoutMessage sends its accessibility event
        /// only while this is true.
        /// </summary>
        private bool _activityIsVisible;

        #endregion

        #region Protected Properties

        protected override bool WhiteNavigationControlButtons => true;

        #endregion

        #region Protected Methods

        protected override void OnViewModelLoaded()
        {
            SetContentView(Resource.Layout.authenticate);

            _auGovLogo = FindViewById<ImageView>(Resource.Id.auLogo);
            _pribeRelLogo = FindViewById<ImageView>(Resource.Id.norrinex_id_logo);
            _passwordContainer = FindViewById<View>(Resource.Id.passwordContainer);
            _lockoutView = FindViewById<AuthenticateLockoutView>(Resource.Id.lockoutView);
            // The lockout view is given this same view model instance, so both read one shared
            // state.
            _lockoutView.ViewModel = ViewModel;
            _loginButton = FindViewById<Button>(Resource.Id.loginButton);
            _passwordTextField = FindViewById<TextInputEditText>(Resource.Id.passwordTextField);
            _passwordErrorLabel = FindViewById<TextView>(Resource.Id.passwordErrorLabel);
            _lockoutMessage = FindViewById<TextViewHTML>(Resource.Id.lockoutMessage);
            _hoursValue = FindViewById<TextView>(Resource.Id.hoursValue);
            _hoursLabel = FindViewById<TextView>(Resource.Id.hoursLabel);
            _minutesValue = FindViewById<TextView>(Resource.Id.minutesValue);
            _minutesLabel = FindViewById<TextView>(Resource.Id.minutesLabel);
            _secondsValue = FindViewById<TextView>(Resource.Id.secondsValue);
            _secondsLabel = FindViewById<TextView>(Resource.Id.secondsLabel);
            _forgotPassword = FindViewById<TextView>(Resource.Id.forgotPassword);
            // Sets the button label in code, replacing whatever text the layout gave it.
            _loginButton.Text = "Submit";


            base.OnViewModelLoaded();
        }

        protected override void OnResume()
        {
            base.OnResume();

            // The flag is set before the destroyed check, so it is true even when the method
            // returns early.
            _activityIsVisible = true;

            // The 'as' cast gives null when the application is not a BaseApplication; in that case
            // the destroyed check is skipped and rendering continues.
            var application = Application as BaseApplication;

            if (application != null && application.IsDestroyed())
            {
                return;
            }

            // If the user has tapped cancel on the biometric we need to skip this and display the native login instead.
            if (!ViewModel.DisplayLockout
                && !HasPageError()
                && IsBiometricAvailable()
                && ViewModel.UseBiometrics
                && !ViewModel.IsBiometricsCancelled)
            {
                // Invisible hides the form but keeps its space while the prompt is up.
                // OnAuthentication or UpdatePageError make it visible again.
                _passwordContainer.Visibility = ViewStates.Invisible;
                // The prompt gets a fixed title and subtitle, with Cancel as its negative button.
                _biometricManager = new PribeRelBiometricManager.Builder(this)
                    .SetTitle("pribeRel")
                    .SetSubtitle("Login to your pribeRel")
                    .SetNegativeButtonText("Cancel")
                    .Build();
                // OnAuthentication is wrapped so that each of the callback's four outcomes arrives
                // as one AuthenticationResult value.
                _biometricManager.Authenticate(new AuthenticationCallback(OnAuthentication));
            }
            else
            {
                // Any failed condition falls back to the form. Examples are an active lockout, a
                // page error, no usable biometric, biometrics switched off, or an earlier cancel.
                RenderLogin();
            }
        }

        protected override void OnPause()
        {
            base.OnPause();
            // Cleared so that lockout changes that arrive while paused do not send an
            // announcement.
            _activityIsVisible = false;

            // Hide the contents of input fields when route to background
            _passwordTextField.TransformationMethod = PasswordTransformationMethod.Instance;
        }

        protected override void UpdatePageError()
        {
            base.UpdatePageError();

            // If user presses back from the biometric and we bypass to the login, make visible
            if (PageErrorView.Visibility == ViewStates.Visible &&
                _passwordContainer.Visibility == ViewStates.Invisible)
            {
                _passwordContainer.Visibility = ViewStates.Visible;
            }
        }

        protected override void AttachBindings()
        {
            base.AttachBindings();

            Bind(ViewModel.AuGovernmentLogo, _auGovLogo, true);
            Bind(ViewModel.PribeRelLogo, _pribeRelLogo, true);
            // The password field is bound together with its error label, so errors for the input
            // appear under the field.
            Bind(ViewModel.PasswordInput, _passwordTextField, _passwordErrorLabel, true);
            Bind(ViewModel.LoginButton, _loginButton, true);
            Bind(ViewModel.ForgottenPasswordButton, _forgotPassword);

            // These two callbacks are run by the bindings that BindLockoutInformation creates on
            // DisplayLockout and LockoutTime.
            BindLockoutInformation(OnLockoutStatusChanged, OnTimerChanged);
        }

        internal void OnLockoutStatusChanged()
        {
            // The work is posted with RunOnUiThread because view changes must happen on the UI
            // thread, whichever thread the binding fires on.
            RunOnUiThread(() =>
            {
                // When the lockout ends, the form is reset before RenderLogin shows it again.
                if (!ViewModel.DisplayLockout)
                {
                    ViewModel.ResetForm();
                }
                RenderLogin();

                // The announcement happens only when entering lockout, after RenderLogin has made
                // the lockout view visible.
                if (ViewModel.DisplayLockout)
                {
                    AnnounceLockoutMessage();
                }
            });
        }

        internal void OnTimerChanged()
        {
            RunOnUiThread(() =>
            {
                RenderTimer();
            });
        }

        #endregion

        #region Private Methods

        private void AnnounceLockoutMessage()
        {
            if (_activityIsVisible)
            {
                // A hover-enter event is sent on the lockout view so that an accessibility service
                // reads its message.
                _lockoutView.SendAccessibilityEvent(EventTypes.ViewHoverEnter);
            }
        }

        private void RenderLogin()
        {
            // The lockout view and the form never show together. When DisplayLockout is true the
            // lockout view is Visible and the form and button are Gone (taking no space); when it
            // is false the reverse holds.
            _lockoutView.Visibility = ViewModel.DisplayLockout ? ViewStates.Visible : ViewStates.Gone;
            _passwordContainer.Visibility = ViewModel.DisplayLockout ? ViewStates.Gone : ViewStates.Visible;
            _loginButton.Visibility = ViewModel.DisplayLockout ? ViewStates.Gone : ViewStates.Visible;
        }

        private void RenderTimer()
        {
            // The view model supplies each countdown part as a ready-made string. Only the values
            // change here; the unit labels are bound once in BindLockoutInformation.
            _hoursValue.Text = ViewModel.LockoutHours;
            _minutesValue.Text = ViewModel.LockoutMinutes;
            _secondsValue.Text = ViewModel.LockoutSeconds;
        }

        private void BindLockoutInformation(Action lockoutStatusChangedAction, Action timerChangedAction)
        {
            Bind(ViewModel.LockoutLabel, _lockoutMessage);
            Bind(ViewModel.TimerHoursLabel, _hoursLabel);
            Bind(ViewModel.TimerMinutesLabel, _minutesLabel);
            Bind(ViewModel.TimerSecondsLabel, _secondsLabel);

            // WhenSourceChanges runs the given action each time DisplayLockout changes on the view
            // model.
            var binding1 =
                new Binding<bool, bool>(ViewModel, nameof(ViewModel.DisplayLockout), mode: BindingMode.Default)
                    .WhenSourceChanges(lockoutStatusChangedAction);
            AddBinding(binding1);

            // The timer redraw is driven by changes to LockoutTime, not by the three separate
            // hour, minute and second strings.
            var binding2 =
                new Binding<string, string>(ViewModel, nameof(ViewModel.LockoutTime), mode: BindingMode.Default)
                    .WhenSourceChanges(timerChangedAction);
            AddBinding(binding2);
        }

        private bool IsBiometricAvailable()
        {
            // CanAuthenticate returns BiometricSuccess only when the hardware is present and a
            // biometric is enrolled; any other status counts as unavailable.
            return BiometricManager.From(this).CanAuthenticate() == BiometricManager.BiometricSuccess;
        }

        private void OnAuthentication(AuthenticationResult result)
        {
            // On success the form stays hidden and the view model's biometric login command runs
            // with a null parameter.
            if (result == AuthenticationResult.Success)
            {
                _passwordContainer.Visibility = ViewStates.Invisible;
                ViewModel.BiometricLoginButton.OnTapped.Execute(null);
            }
            else if (result == AuthenticationResult.Cancelled || result == AuthenticationResult.Error)
            {
                // Setting this flag makes the next OnResume skip the prompt and go straight to
                // RenderLogin.
                ViewModel.IsBiometricsCancelled = true;
                // After a cancel or error the form is shown, unless a lockout is active, in which
                // case it stays Gone.
                _passwordContainer.Visibility = ViewModel.DisplayLockout ? ViewStates.Gone : ViewStates.Visible;
            }
            else
            {
                // Coming from AuthenticationCallback, the only remaining result is Failed, and it
                // removes the form with Gone.
                _passwordContainer.Visibility = ViewStates.Gone;
            }
        }

        protected override void OnKeyboardVisibilityChanged(object sender, SoftwareKeyboardEventArgs args)
        {
            // While the keyboard is up, both the login button and the forgot-password link are
            // hidden. The button also stays hidden during lockout, in line with RenderLogin.
            ToggleViewVisibility(_loginButton, !args.IsVisible && !ViewModel.DisplayLockout);
            ToggleViewVisibility(_forgotPassword, !args.IsVisible);
        }

        protected override void ResetViewState()
        {
            base.ResetViewState();

            // Hide the contents of input fields when exiting
            _passwordTextField.TransformationMethod = PasswordTransformationMethod.Instance;
        }

        #endregion
    }

    /// <summary>
    /// Maps the four IBiometricCallback methods onto one action, one AuthenticationResult per
    /// method. The error code and message from OnAuthenticationError are not passed on.
    /// </summary>
    public class AuthenticationCallback : IBiometricCallback
    {
        private readonly Action<AuthenticationResult> _callback;

        public AuthenticationCallback(Action<AuthenticationResult> action)
        {
            _callback = action;
        }

        public void OnAuthenticationSuccessful()
        {
            _callback(AuthenticationResult.Success);
        }

        public void OnAuthenticationError(int errorCode, string errString)
        {
            _callback(AuthenticationResult.Error);
        }

        public void OnAuthenticationFailed()
        {
            _callback(AuthenticationResult.Failed);
        }

        public void OnAuthenticationCancelled()
        {
            _callback(AuthenticationResult.Cancelled);
        }
    }
}
