/*
 * Shows the email capture step: once the view model is loaded it inflates the layout and caches
 * its views, then AttachBindings ties each view to a view model property through the inherited
 * Bind helpers. AttachBindings reads the cached fields, so the lookups in OnViewModelLoaded must
 * have run before it. While the soft keyboard is up the next button is hidden.
 */
using System.Linq;
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using GalaSoft.MvvmLight.Helpers;
using pribeRel.Droid.DataBinding.Core;
using pribeRel.Droid.Events.Keyboard;
using pribeRel.Presentation.Contract.Inputs;
using pribeRel.Presentation.Contract.Steps.CaptureEmail;

namespace pribeRel.Droid.Steps.CaptureEmail
{
    [Activity(
        Label = "pribeRel",
        ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait,
        Theme = "@style/pribeRel.Theme.NoActionBar",
        WindowSoftInputMode = SoftInput.AdjustResize)]
    public class CaptureEmailActivity : StepActivity<CaptureEmailViewModel>
    {
        private Button _nextButton;
        private EditText _emailAddress;
        private TextView _errorLabel;
        private TextView _titleLabel;
        private TextView _descriptionLabel;
        private TextView _enterEmailLabel;
        private ImageView _captureEmailImage;

        protected override void OnViewModelLoaded()
        {
            SetContentView(Resource.Layout.activity_capture_email);

            _nextButton = FindViewById<Button>(Resource.Id.nextButton);
            _emailAddress = FindViewById<EditText>(Resource.Id.emailAddress);
            _errorLabel = FindViewById<TextView>(Resource.Id.errorLabel);
            _titleLabel = FindViewById<TextView>(Resource.Id.titleLabel);
            _descriptionLabel = FindViewById<TextView>(Resource.Id.descriptionLabel);
            _captureEmailImage = FindViewById<ImageView>(Resource.Id.captureEmailImage);
            _enterEmailLabel = FindViewById<TextView>(Resource.Id.enterEmailLabel);
        }

        protected override void AttachBindings()
        {
            base.AttachBindings();
            // The email field is taken as the first entry of Inputs, so the view model has to list
            // it first and as a FormInput<string>; an empty list makes First throw and any other
            // input type makes the cast throw.
            Bind((FormInput<string>)ViewModel.Inputs.First(), _emailAddress, _errorLabel, _enterEmailLabel);
            Bind(ViewModel.NextButton, _nextButton);
            Bind(ViewModel.EmailEnterHeadingLabel, _titleLabel);
            Bind(ViewModel.EmailEnterDescriptionLabel, _descriptionLabel);
            Bind(ViewModel.EmailAddressImage, _captureEmailImage);
        }

        protected override void OnKeyboardVisibilityChanged(object sender, SoftwareKeyboardEventArgs args)
        {
            // Passes the inverse of keyboard visibility, so the button shows only while the
            // keyboard is closed.
            ToggleViewVisibility(_nextButton, !args.IsVisible);
        }

        protected override Color GetStatusBarColor() 
            => Resources.GetColor(Resource.Color.colorPrimaryDark, Theme);
    }
}
