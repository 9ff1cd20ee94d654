using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using pribeRel.Droid.Events.Keyboard;
using pribeRel.Droid.Views;
using pribeRel.Presentation.Contract.Steps.AuthRequest;

namespace pribeRel.Droid.Steps.AuthRequest
{
    /// <summary>
    /// A log-in request from another service: asks the person to accept or decline it. Either the reference code the
    /// service shows is displayed here to be matched, or (when the request asks for it) the person types the 4-digit code;
    /// a wrong code comes back as a page error and empties the field.
    /// </summary>
    [Activity(
        Label = "pribeRel",
        Theme = "@style/pribeRel.Theme.NoActionBar",
        WindowSoftInputMode = SoftInput.AdjustResize,
        ScreenOrientation = ScreenOrientation.Portrait)]
    public class AuthRequestActivity : StepActivity<AuthRequestViewModel>
    {
        private ImageView _infoIcon;
        private TextView _titleLabel;
        private TextView _descriptionLabel;
        private TextView _referenceCodeLabel;
        private VerificationCode _codeEntry;
        private TextView _codeError;
        private Button _acceptButton;
        private Button _declineButton;

        /// <summary>
        /// Only looks the views up. Their content comes from the bindings in AttachBindings.
        /// </summary>
        protected override void OnViewModelLoaded()
        {
            SetContentView(Resource.Layout.activity_auth_request);

            _infoIcon = FindViewById<ImageView>(Resource.Id.infoIcon);
            _titleLabel = FindViewById<TextView>(Resource.Id.titleLabel);
            _descriptionLabel = FindViewById<TextView>(Resource.Id.descriptionLabel);
            _referenceCodeLabel = FindViewById<TextView>(Resource.Id.referenceCodeLabel);
            _codeEntry = FindViewById<VerificationCode>(Resource.Id.verificationCode);
            _codeError = FindViewById<TextView>(Resource.Id.VerificationCodeEditText_Error);
            _acceptButton = FindViewById<Button>(Resource.Id.acceptButton);
            _declineButton = FindViewById<Button>(Resource.Id.declineButton);
        }

        protected override void AttachBindings()
        {
            base.AttachBindings();

            Bind(ViewModel.InfoIcon, _infoIcon);
            Bind(ViewModel.Title, _titleLabel);
            Bind(ViewModel.Description, _descriptionLabel);
            Bind(ViewModel.CodeLabel, _referenceCodeLabel);
            // The code entry shares its error label with the view model. A wrong code is shown
            // there and the field is emptied.
            Bind(ViewModel.CodeEntry, _codeEntry, _codeError);
            Bind(ViewModel.AcceptButton, _acceptButton, true);
            Bind(ViewModel.DeclineButton, _declineButton, true);
        }

        protected override void OnKeyboardVisibilityChanged(object sender, SoftwareKeyboardEventArgs args)
        {
            // Decline is hidden while the software keyboard is shown and comes back when it
            // closes.
            ToggleViewVisibility(_declineButton, !args.IsVisible);
        }
    }
}
