/*
 * Drives the Android screen where a user types a new email address and asks for a code to be sent
 * for it. OnViewModelLoaded sets the back action bar, inflates the page and stores each view in a
 * field. AttachBindings then ties those fields to members of UpdateEmailViewModel, so it relies on
 * the lookups having already run. The get-code button is shown only while the soft keyboard is
 * hidden.
 */
using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using pribeRel.Droid.Events.Keyboard;
using pribeRel.Presentation.Contract.Controls;
using pribeRel.Presentation.Contract.Steps.UpdateEmail;

namespace pribeRel.Droid.Steps.CaptureUpdateEmail
{
    [Activity(Label = "CaptureUpdateEmailActivity",
              Theme = "@style/pribeRel.Theme",
              WindowSoftInputMode = SoftInput.StateHidden,
              ScreenOrientation = ScreenOrientation.Portrait)]
    public class CaptureUpdateEmailActivity : StepActivity<UpdateEmailViewModel>
    {
        /// <summary>
        /// These view references are filled in OnViewModelLoaded and stay null until it runs.
        /// </summary>
        private RelativeLayout _screenBarHeaderTitle;
        private TextView _actionBarTitle;
        private TextView _updateEmailTitle;
        private TextView _updateEmailDescription;
        private TextView _newEmailLabel;
        private EditText _newEmailEditText;
        private TextView _newEmailError;
        private Button _getCodeButton;

        protected override void OnViewModelLoaded()
        {
            // The action bar title comes from the view model's header label, so the view model
            // must already be loaded at this point.
            SetActionBar(Resource.Layout.Application_BackActionBar, ViewModel.ScreenBarHeader.Label);
            SetContentView(Resource.Layout.CaptureUpdateEmailPage);

            // Back button
            BackButton = FindViewById<ImageButton>(Resource.Id.Back_Button);

            // Screen heading labels
            _screenBarHeaderTitle = FindViewById<RelativeLayout>(Resource.Id.Screen_ToolBar_Title);
            _actionBarTitle = FindViewById<TextView>(Resource.Id.Application_Title);

            // Email labels, buttons and fields
            _updateEmailTitle = FindViewById<TextView>(Resource.Id.UpdateEmailTitle);
            _updateEmailDescription = FindViewById<TextView>(Resource.Id.UpdateEmailDescription);
            _newEmailLabel = FindViewById<TextView>(Resource.Id.NewEmail_Label);
            _newEmailEditText = FindViewById<EditText>(Resource.Id.NewEmail_Edit);
            _newEmailError = FindViewById<TextView>(Resource.Id.NewEmail_Error);
            _getCodeButton = FindViewById<Button>(Resource.Id.GetCode_Button);
        }

        protected override void AttachBindings()
        {
            // The base bindings are attached before this screen's own.
            base.AttachBindings();

            // Header
            Bind(ViewModel.Back, BackButton);
            Bind(ViewModel.ScreenBarHeader, _actionBarTitle, _screenBarHeaderTitle);

            // Title and description
            Bind(ViewModel.Title, _updateEmailTitle);
            Bind(ViewModel.Description, _updateEmailDescription);

            // User Details
            Bind(ViewModel.NewEmail, _newEmailEditText, _newEmailError, _newEmailLabel, true);

            // Action buttons
            Bind(ViewModel.Submit, _getCodeButton, true);
        }

        protected override void OnKeyboardVisibilityChanged(object sender, SoftwareKeyboardEventArgs args)
        {
            // The button is shown only while the keyboard is hidden.
            ToggleViewVisibility(_getCodeButton, !args.IsVisible);
        }
    }
}
