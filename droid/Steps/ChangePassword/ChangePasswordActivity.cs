/*
 * Shows the change-password form and ties its fields to the view model's inputs, with the bar's
 * back button bound to the cancel control. Views are looked up once in OnViewModelLoaded and bound
 * again on every resume in AttachBindings. The next button hides while the software keyboard is
 * up. Each password field goes back to masked input both when the step is left, through
 * ResetViewState, and on every pause.
 */
using Android.App;
using Android.Content.PM;
using Android.Text.Method;
using Android.Views;
using Android.Widget;
using pribeRel.Droid.Events.Keyboard;
using pribeRel.Presentation.Contract.Steps.ChangePassword;

namespace pribeRel.Droid.Steps.ChangePassword
{
    /// <summary>
    /// Changing the password from the settings tab: the current password, the new one and its confirmation, then
    /// Update. The bar's back button closes the screen.
    /// </summary>
    [Activity(
        Label = "pribeRel",
        Theme = "@style/pribeRel.Theme",
        WindowSoftInputMode = SoftInput.AdjustResize,
        ScreenOrientation = ScreenOrientation.Portrait)]
    public class ChangePasswordActivity : StepActivity<ChangePasswordViewModel>
    {
        private RelativeLayout _screenBarTitle;
        private TextView _actionBarTitle;
        private TextView _headingLabel;
        private TextView _descriptionLabel;
        private TextView _currentPasswordTitle;
        private EditText _currentPasswordET;
        private TextView _currentPasswordError;
        private TextView _newPasswordTitle;
        private EditText _newPasswordET;
        private TextView _newPasswordError;
        private TextView _confirmPasswordTitle;
        private EditText _confirmPasswordET;
        private TextView _confirmPasswordError;
        private Button _nextButton;

        protected override void OnViewModelLoaded()
        {
            // The layout resource is inflated as the bar. SetActionBar also takes the first image
            // button inside it as BackButton, which the lookup by id below then replaces.
            SetActionBar(Resource.Layout.Application_BackActionBar, ViewModel.ScreenBar.Label);
            SetContentView(Resource.Layout.activity_change_password);

            BackButton = FindViewById<ImageButton>(Resource.Id.Back_Button);
            _screenBarTitle = FindViewById<RelativeLayout>(Resource.Id.Screen_ToolBar_Title);
            _actionBarTitle = FindViewById<TextView>(Resource.Id.Application_Title);

            _headingLabel = FindViewById<TextView>(Resource.Id.changePasswordHeadingLabel);
            _descriptionLabel = FindViewById<TextView>(Resource.Id.changePasswordDescriptionLabel);
            _currentPasswordTitle = FindViewById<TextView>(Resource.Id.currentPasswordTitle);
            _currentPasswordET = FindViewById<EditText>(Resource.Id.currentPasswordET);
            _currentPasswordError = FindViewById<TextView>(Resource.Id.currentPasswordError);
            _newPasswordTitle = FindViewById<TextView>(Resource.Id.passwordTitle);
            _newPasswordET = FindViewById<EditText>(Resource.Id.passwordET);
            _newPasswordError = FindViewById<TextView>(Resource.Id.passwordError);
            _confirmPasswordTitle = FindViewById<TextView>(Resource.Id.confirmPasswordTitle);
            _confirmPasswordET = FindViewById<EditText>(Resource.Id.resetConfirmPasswordET);
            _confirmPasswordError = FindViewById<TextView>(Resource.Id.resetConfirmPasswordError);
            _nextButton = FindViewById<Button>(Resource.Id.nextButton);
        }

        protected override void AttachBindings()
        {
            base.AttachBindings();

            // The back key clicks BackButton whenever it is visible and enabled, so binding the
            // cancel control here makes the back key cancel too.
            Bind(ViewModel.CancelButton, BackButton);
            Bind(ViewModel.ScreenBar, _actionBarTitle, _screenBarTitle);
            Bind(ViewModel.Header, _headingLabel);
            Bind(ViewModel.Description, _descriptionLabel);
            // Each input gets its field, error label and title. These calls leave showKeyboard at
            // its default of true.
            Bind(ViewModel.CurrentPassword, _currentPasswordET, _currentPasswordError, _currentPasswordTitle);
            Bind(ViewModel.NewPassword, _newPasswordET, _newPasswordError, _newPasswordTitle);
            Bind(ViewModel.ConfirmNewPassword, _confirmPasswordET, _confirmPasswordError, _confirmPasswordTitle);
            Bind(ViewModel.NextButton, _nextButton, true);
        }

        protected override void OnKeyboardVisibilityChanged(object sender, SoftwareKeyboardEventArgs args)
        {
            // The button is Gone while the keyboard is visible and comes back when the keyboard
            // closes.
            ToggleViewVisibility(_nextButton, !args.IsVisible);
        }

        protected override void ResetViewState()
        {
            base.ResetViewState();
            // Finish calls ResetViewState only for a screen that has a step and is not already
            // finishing.
            HidePasswords();
        }

        protected override void OnPause()
        {
            base.OnPause();
            // Masking on pause as well covers the app being left without this step finishing.
            HidePasswords();
        }

        // Passwords are shown as dots again whenever the screen is left or reset.
        private void HidePasswords()
        {
            // A screen created without a step never runs OnViewModelLoaded, so these fields stay
            // null, yet it still pauses. The three fields are set together, so checking one is
            // enough.
            if (_currentPasswordET == null)
                return;
            _currentPasswordET.TransformationMethod = PasswordTransformationMethod.Instance;
            _newPasswordET.TransformationMethod = PasswordTransformationMethod.Instance;
            _confirmPasswordET.TransformationMethod = PasswordTransformationMethod.Instance;
        }
    }
}
