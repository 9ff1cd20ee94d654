/*
 * Two password steps share one pattern: OnViewModelLoaded inflates a layout and caches views, then
 * AttachBindings hands each input, error label and title to Bind alongside its view model
 * property. CapturePasswordActivity adds a heading, description and image, and masks both fields
 * again whenever the view state is reset or the activity pauses.
 * CapturePasswordWithBiometricActivity instead binds a switch for enabling biometrics and has no
 * image or masking step. In both, the next button is hidden while the soft keyboard shows.
 */
using Android.App;
using Android.Graphics;
using Android.Text.Method;
using Android.Views;
using Android.Widget;
using GalaSoft.MvvmLight.Helpers;
using Google.Android.Material.TextField;
using pribeRel.Droid.DataBinding.Core;
using pribeRel.Droid.Events.Keyboard;
using pribeRel.Presentation.Contract.Steps.CapturePassword;

namespace pribeRel.Droid.Steps.CapturePassword
{
    [Activity(
        Label = "pribeRel",
        ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait,
        Theme = "@style/pribeRel.Theme.NoActionBar",
        WindowSoftInputMode = SoftInput.AdjustResize)]
    public class CapturePasswordActivity : StepActivity<CapturePasswordViewModel>
    {
        private ImageView _capturePasswordImage;
        private TextView _capturePasswordHeadingLabel;
        private TextView _capturePasswordDescriptionLabel;
        private TextView _passwordTitle;
        /// <summary>
        /// TextInputEditText rather than EditText because both fields are looked up inside Material
        /// TextInputLayouts.
        /// </summary>
        private TextInputEditText _passwordET;
        private TextView _passwordError;
        private TextView _confirmPasswordTitle;
        private TextInputEditText _confirmPasswordET;
        private TextView _confirmPasswordError;
        private Button _nextButton;

        protected override void OnViewModelLoaded()
        {
            SetContentView(Resource.Layout.activity_capture_password);

            _capturePasswordImage = FindViewById<ImageView>(Resource.Id.capturePasswordImage);
            _capturePasswordHeadingLabel = FindViewById<TextView>(Resource.Id.capturePasswordHeadingLabel);
            _capturePasswordDescriptionLabel = FindViewById<TextView>(Resource.Id.capturePasswordDescriptionLabel);
            _passwordTitle = FindViewById<TextView>(Resource.Id.passwordTitle);
            // Both input layouts contain a child with the id passwordET, so the search is scoped
            // to each TextInputLayout; a plain FindViewById on the activity would return the same
            // field for both.
            _passwordET = FindViewById<TextInputLayout>(Resource.Id.passwordInputLayout).FindViewById<TextInputEditText>(
                Resource.Id.passwordET);
            _passwordError = FindViewById<TextView>(Resource.Id.passwordError);
            _confirmPasswordTitle = FindViewById<TextView>(Resource.Id.confirmPasswordTitle);
            _confirmPasswordET = FindViewById<TextInputLayout>(Resource.Id.resetConfirmPasswordInputLayout).FindViewById<TextInputEditText>(
                Resource.Id.passwordET);
            _confirmPasswordError = FindViewById<TextView>(Resource.Id.resetConfirmPasswordError);
            _nextButton = FindViewById<Button>(Resource.Id.nextButton);
        }

        protected override void AttachBindings()
        {
            base.AttachBindings();

            Bind(ViewModel.CapturePasswordImage, _capturePasswordImage);
            Bind(ViewModel.CapturePasswordHeadingLabel, _capturePasswordHeadingLabel);
            Bind(ViewModel.CapturePasswordDescriptionLabel, _capturePasswordDescriptionLabel);
            // Each input binding passes the edit text, then its error label, then its title, in
            // that order.
            Bind(ViewModel.PasswordInput, _passwordET, _passwordError, _passwordTitle);
            Bind(ViewModel.PasswordConfirmInput, _confirmPasswordET, _confirmPasswordError, _confirmPasswordTitle);
            Bind(ViewModel.ConfirmPassword, _nextButton);
        }

        protected override void OnKeyboardVisibilityChanged(object sender, SoftwareKeyboardEventArgs args)
        {
            ToggleViewVisibility(_nextButton, !args.IsVisible);
        }

        protected override Color GetStatusBarColor() 
            => Resources.GetColor(Resource.Color.colorPrimaryDark, Theme);

        protected override void ResetViewState()
        {
            base.ResetViewState();
            // Setting the password transformation turns both fields back into masked characters,
            // so any text revealed before the reset is hidden again.
            _passwordET.TransformationMethod = PasswordTransformationMethod.Instance;
            _confirmPasswordET.TransformationMethod = PasswordTransformationMethod.Instance;
        }

        protected override void OnPause()
        {
            // Masking again on pause means the plain password is not left showing when the user
            // returns to this screen.
            base.OnPause();
            _passwordET.TransformationMethod = PasswordTransformationMethod.Instance;
            _confirmPasswordET.TransformationMethod = PasswordTransformationMethod.Instance;
        }
    }

    /// <summary>
    /// Biometric variant of the password step; its fields come straight from the activity layout by
    /// distinct ids, so no layout-scoped lookup is needed.
    /// </summary>
    [Activity(
        Label = "pribeRel",
        ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait,
        Theme = "@style/pribeRel.Theme.NoActionBar",
        WindowSoftInputMode = SoftInput.AdjustResize)]
    public class CapturePasswordWithBiometricActivity :
        StepActivity<CapturePasswordWithBiometricViewModel>
    {
        private Button _nextButton;
        private EditText _passwordET;
        private TextView _passwordError;
        private TextView _passwordTitle;
        private EditText _confirmPasswordET;
        private TextView _confirmPasswordError;
        private TextView _confirmPasswordTitle;
        private CompoundButton _biometricsSwitch;
        private TextView _biometricsTitle;

        protected override void OnViewModelLoaded()
        {
            SetContentView(Resource.Layout.activity_capture_password_with_biometric);

            _nextButton = FindViewById<Button>(Resource.Id.nextButton);
            _passwordET = FindViewById<EditText>(Resource.Id.passwordET);
            _passwordError = FindViewById<TextView>(Resource.Id.passwordError);
            _passwordTitle = FindViewById<TextView>(Resource.Id.passwordTitle);
            _confirmPasswordET = FindViewById<EditText>(Resource.Id.resetConfirmPasswordET);
            _confirmPasswordError = FindViewById<TextView>(Resource.Id.resetConfirmPasswordError);
            _confirmPasswordTitle = FindViewById<TextView>(Resource.Id.confirmPasswordTitle);
            _biometricsSwitch = FindViewById<CompoundButton>(Resource.Id.biometricSwitch);
            _biometricsTitle = FindViewById<TextView>(Resource.Id.biometricTitle);
        }

        protected override void AttachBindings()
        {
            base.AttachBindings();

            Bind(ViewModel.PasswordInput, _passwordET, _passwordError, _passwordTitle);
            Bind(ViewModel.PasswordConfirmation, _confirmPasswordET, _confirmPasswordError, _confirmPasswordTitle);
            // The switch has no error label, so null is passed in that slot while the title is
            // still bound.
            Bind(ViewModel.EnableBiometrics, _biometricsSwitch, null, _biometricsTitle);
            Bind(ViewModel.ConfirmPassword, _nextButton);
        }

        protected override void OnKeyboardVisibilityChanged(object sender, SoftwareKeyboardEventArgs args)
        {
            // Hides the button while the keyboard is visible and restores it when the keyboard
            // closes, as in the other step activities.
            ToggleViewVisibility(_nextButton, !args.IsVisible);
        }

        /// <summary>
        /// Resolves the dark primary colour against the current theme for the status bar.
        /// </summary>
        protected override Color GetStatusBarColor() 
            => Resources.GetColor(Resource.Color.colorPrimaryDark, Theme);
    }
}
