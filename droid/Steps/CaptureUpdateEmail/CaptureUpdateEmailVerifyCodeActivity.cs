/*
 * Drives the Android screen where the user enters the code sent for an email change, then submits,
 * cancels or asks for a new code. OnViewModelLoaded sets the back action bar, inflates
 * VerifyUpdateEmailPage and stores each view in a field. AttachBindings binds those fields to
 * VerifyUpdateEmailViewModel, so it depends on those lookups having run first. While the soft
 * keyboard is visible, the action buttons row and the cancel button are hidden.
 */
using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using pribeRel.Droid.Views;
using pribeRel.Presentation.Contract.Controls;
using pribeRel.Droid.Events.Keyboard;
using pribeRel.Presentation.Contract.Steps.UpdateEmail;

namespace pribeRel.Droid.Steps.CaptureUpdateEmail
{
    [Activity(Label = "CaptureVerifyUpdateEmailActivity",
              Theme = "@style/pribeRel.Theme",
              WindowSoftInputMode = SoftInput.StateHidden,
              ScreenOrientation = ScreenOrientation.Portrait)]
    public class CaptureVerifyUpdateEmailActivity : StepActivity<VerifyUpdateEmailViewModel>
    {
        private RelativeLayout _screenBarHeaderTitle;
        /// <summary>
        /// This row of action buttons is hidden as a whole while the keyboard is up.
        /// </summary>
        private LinearLayout _actionButtonsRow;
        private TextView _actionBarTitle;

        private TextView _title;
        private TextView _description;
        /// <summary>
        /// This is the custom code-entry view from pribeRel.Droid.Views. It is bound together with
        /// its error text.
        /// </summary>
        private VerificationCode _verificationCode;
        private TextView _verificationCodeError;
        private Button _resendCode;
        private Button _submitUpdate;
        private Button _cancelUpdate;

        protected override void OnViewModelLoaded()
        {
            // This call reads ViewModel.ScreenBarHeader, so the view model must be loaded before
            // this method runs.
            SetActionBar(Resource.Layout.Application_BackActionBar, ViewModel.ScreenBarHeader.Label);
            SetContentView(Resource.Layout.VerifyUpdateEmailPage);

            // Back button
            BackButton = FindViewById<ImageButton>(Resource.Id.Back_Button);

            // Screen heading labels
            _screenBarHeaderTitle = FindViewById<RelativeLayout>(Resource.Id.Screen_ToolBar_Title);
            _actionBarTitle = FindViewById<TextView>(Resource.Id.Application_Title);

            // Email labels, buttons and fields
            _title = FindViewById<TextView>(Resource.Id.Title);
            _description = FindViewById<TextView>(Resource.Id.Description);

            // FindViewById casts to VerificationCode, so the layout must declare a view of that
            // type under this id.
            _verificationCode = FindViewById<VerificationCode>(Resource.Id.VerificationCode);
            _verificationCodeError = FindViewById<TextView>(Resource.Id.VerificationCodeEditText_Error);
            _resendCode = FindViewById<Button>(Resource.Id.ResendCode_Button);

            _submitUpdate = FindViewById<Button>(Resource.Id.Submit_Button);
            _cancelUpdate = FindViewById<Button>(Resource.Id.Cancel_Button);

            _actionButtonsRow = FindViewById<LinearLayout>(Resource.Id.ActionButtonsRow);
        }

        protected override void AttachBindings()
        {
            // The base bindings are attached before this screen's own.
            base.AttachBindings();

            // Header
            Bind(ViewModel.BackButton, BackButton);
            Bind(ViewModel.ScreenBarHeader, _actionBarTitle, _screenBarHeaderTitle);

            // Title and description
            Bind(ViewModel.Heading, _title);
            Bind(ViewModel.Description, _description);

            // Verification Code
            Bind(ViewModel.VerificationCode, _verificationCode, _verificationCodeError);
            Bind(ViewModel.SubmitButton, _submitUpdate, true);
            Bind(ViewModel.CancelButton, _cancelUpdate, true);
            // Resend, submit and cancel each bind to their own button command on the view model.
            Bind(ViewModel.ResendCodeButton, _resendCode, true);
        }

        protected override void OnKeyboardVisibilityChanged(object sender, SoftwareKeyboardEventArgs args)
        {
            // Both the row and the cancel button are shown only when the keyboard is hidden.
            ToggleViewVisibility(_actionButtonsRow, !args.IsVisible);
            ToggleViewVisibility(_cancelUpdate, !args.IsVisible);
        }
    }
}
