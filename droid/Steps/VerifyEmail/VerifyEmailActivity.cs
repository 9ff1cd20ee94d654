/*
 * Runs the email verification step, where a code is entered, submitted or resent, or the user goes
 * back to change the email. OnViewModelLoaded inflates the layout, takes the back button from it,
 * and fills the description from a format string resource with the email address. AttachBindings
 * finds the CodeInput among the view model's inputs and binds it, the buttons, the heading and the
 * image. The next and resend buttons hide while the soft keyboard is showing.
 */
using System;
using Android.App;
using System.Linq;
using Binding = GalaSoft.MvvmLight.Helpers.Binding;
using Android.Content.PM;
using GalaSoft.MvvmLight.Helpers;
using Android.Widget;
using pribeRel.Presentation.Contract.Steps.CaptureEmailVerification;
using pribeRel.Presentation.Contract.Inputs;
using pribeRel.Droid.Events.Keyboard;
using pribeRel.Presentation.Contract;
using pribeRel.Droid.Views;
using Android.Text;
using Android.Views;
using Android.Graphics;
       
namespace pribeRel.Droid.Steps.VerifyEmail
{
    [Activity(Label = "pribeRel", Theme = "@style/pribeRel.Theme.NoActionBar", WindowSoftInputMode = Android.Views.SoftInput.StateHidden, ScreenOrientation = ScreenOrientation.Portrait)]
    public class VerifyEmailActivity : StepActivity<CaptureEmailVerificationViewModel>
    {
        #region Private Fields

        private Button _nextButton;
        private Button _resendCodeButton;
        private VerificationCode _verificationCode;
        private TextView _errorLabel;
        private TextView _descriptionLabel;
        private TextView _emailVerificationHeading;
        private ImageView _emailVerificationImage;
        #endregion

        #region Protected Methods

        protected override void OnViewModelLoaded()
        {
            SetContentView(Resource.Layout.step_email_verify);
            // BackButton is assigned here so that AttachBindings can bind it to ChangeEmailButton.
            BackButton = FindViewById<ImageButton>(Resource.Id.back_button);
            _nextButton = FindViewById<Button>(Resource.Id.nextButton);
            _resendCodeButton = FindViewById<Button>(Resource.Id.btnResendCode);
            _verificationCode = FindViewById<VerificationCode>(Resource.Id.verificationCode);
            _errorLabel = FindViewById<TextView>(Resource.Id.pageErrorLabel);
            _descriptionLabel = FindViewById<TextView>(Resource.Id.descriptionLabel);
            _emailVerificationHeading = FindViewById<TextView>(Resource.Id.emailVerificationHeading);
            _emailVerificationImage = FindViewById<ImageView>(Resource.Id.email_verification_image);
            

            // The email address is the first format argument of the resource string, and a null
            // address becomes an empty string.
            var formatString = string.Format(Resources.GetString(Resource.String.capture_email_verify_description_label), ViewModel.EmailAddress ?? "");
            // Html.FromHtml with ModeCompact turns the string's markup into styled text for the
            // label.
            _descriptionLabel.TextFormatted = Html.FromHtml(formatString, FromHtmlOptions.ModeCompact);
        }

        protected override void AttachBindings()
        {
            base.AttachBindings();

            // Get input and bind
            var codeInput = (CodeInput) ViewModel.Inputs.First(p => p.GetType() == typeof(CodeInput));
            // This binds the same label whose formatted text was set in OnViewModelLoaded.
            Bind(ViewModel.EmailVerifyDescriptionLabel, _descriptionLabel);
            // The code entry view is bound with the page error label, which shows the input's
            // errors.
            Bind(codeInput, _verificationCode, _errorLabel);
            Bind(ViewModel.SubmitCodeButton, _nextButton, true);
            Bind(ViewModel.ResendCodeButton, _resendCodeButton, true);
            // The back button is tied to ChangeEmailButton, so going back is handled as changing
            // the email.
            Bind(ViewModel.ChangeEmailButton, BackButton);
            Bind(ViewModel.EmailVerifyImage, _emailVerificationImage);
            Bind(ViewModel.EmailVerifyHeadingLabel, _emailVerificationHeading);
        }

        protected override void OnKeyboardVisibilityChanged(object sender, SoftwareKeyboardEventArgs args)
        {
            // Both buttons hide while the keyboard is visible and return when it closes.
            ToggleViewVisibility(_nextButton, !args.IsVisible);
            ToggleViewVisibility(_resendCodeButton, !args.IsVisible);
        }

        /// <summary>
        /// The status bar uses the header background color, resolved against the current theme.
        /// </summary>
        protected override Color GetStatusBarColor()
        {
            var color = Resources.GetColor(Resource.Color.priberel_background_header, Theme);

            return color;
        }
        #endregion
    }
}
