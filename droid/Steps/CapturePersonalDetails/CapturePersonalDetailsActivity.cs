/*
 * Captures given name, family name and date of birth for a step activity. Views are cached when
 * the view model loads, then AttachBindings subscribes the date field's click and focus handlers
 * and binds each input found in Inputs by its MetaData. Tapping or focusing the date field opens a
 * date picker seeded with the date-of-birth input. OnBindingsDetached removes the same handlers,
 * so attach and detach must stay paired.
 */
using System;
using System.Linq;
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using GalaSoft.MvvmLight.Helpers;
using pribeRel.Droid.DataBinding.Core;
using pribeRel.Droid.Events.Keyboard;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Inputs;
using pribeRel.Presentation.Contract.Steps.CapturePersonalDetails;

namespace pribeRel.Droid.Steps.CapturePersonalDetails
{
    [Activity(
        Label = "pribeRel",
        ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait,
        Theme = "@style/pribeRel.Theme.NoActionBar",
        WindowSoftInputMode = SoftInput.AdjustResize)]
    public class CapturePersonalDetailsActivity : StepActivity<CapturePersonalDetailsViewModel>
    {
        private ImageView _personalDetailsImage;
        private TextView _personalDetailsHeadingLabel;

        private EditText _givenName;
        private EditText _familyName;
        private EditText _dateOfBirth;
        private TextView _givenNameTitle;
        private TextView _familyNameTitle;
        private TextView _dateOfBirthTitle;
        private TextView _givenNameError;
        private TextView _familyNameError;
        private TextView _dateOfBirthError;

        private Button _nextButton;

        /// <summary>
        /// Handlers are kept in fields so the exact delegates added in AttachBindings can be
        /// removed in OnBindingsDetached; a fresh lambda there would not match and the subscription
        /// would stay.
        /// </summary>
        private EventHandler _dobClick;
        private EventHandler<View.FocusChangeEventArgs> _dobFocusChange;

        protected override void OnViewModelLoaded()
        {
            SetContentView(Resource.Layout.activity_capture_personal_details);

            // General
            _personalDetailsImage = FindViewById<ImageView>(Resource.Id.personalDetailsImage);
            _personalDetailsHeadingLabel = FindViewById<TextView>(Resource.Id.personalDetailsHeadingLabel);
            _nextButton = FindViewById<Button>(Resource.Id.nextButton);

            _givenName = FindViewById<EditText>(Resource.Id.givenNameET);
            _familyName = FindViewById<EditText>(Resource.Id.familyNameET);
            _dateOfBirth = FindViewById<EditText>(Resource.Id.dateOfBirthET);
            _givenNameTitle = FindViewById<TextView>(Resource.Id.givenNameTitle);
            _familyNameTitle = FindViewById<TextView>(Resource.Id.familyNameTitle);
            _dateOfBirthTitle = FindViewById<TextView>(Resource.Id.dateOfBirthTitle);
            _givenNameError = FindViewById<TextView>(Resource.Id.givenNameError);
            _familyNameError = FindViewById<TextView>(Resource.Id.familyNameError);
            _dateOfBirthError = FindViewById<TextView>(Resource.Id.dateOfBirthError);

            _dobFocusChange = (object sender, View.FocusChangeEventArgs args) =>
            {
                // Only gaining focus opens the picker; the same event fires on losing focus, which
                // would otherwise reopen it as the user leaves the field.
                if (!args.HasFocus) return;
                ShowDatePicker(GetDateOfBirthInput());
            };

            // Click covers a tap on a field that already has focus, where no focus change event
            // fires.
            _dobClick = (object sender, EventArgs args) =>
            {
                ShowDatePicker(GetDateOfBirthInput());
            };
        }

        protected override void AttachBindings()
        {
            base.AttachBindings();

            _dateOfBirth.Click += _dobClick;
            _dateOfBirth.FocusChange += _dobFocusChange;

            Bind(ViewModel.PersonalDetailsImage, _personalDetailsImage);
            Bind(ViewModel.PersonalDetailsHeadingLabel, _personalDetailsHeadingLabel);
            // Each input is picked by its MetaData; First throws if no input carries that tag, and
            // the cast throws if the match is not a FormInput<string>.
            Bind((FormInput<string>)ViewModel.Inputs.First(input => input.MetaData == InputMetaData.GivenName),
                _givenName, _givenNameError, _givenNameTitle);
            Bind((FormInput<string>)ViewModel.Inputs.First(input => input.MetaData == InputMetaData.FamilyName),
                _familyName, _familyNameError, _familyNameTitle);
            // The date binding passes false as an extra argument, unlike the two name inputs.
            Bind((FormInput<string>)ViewModel.Inputs.First(input => input.MetaData == InputMetaData.DateOfBirth),
                _dateOfBirth, _dateOfBirthError, _dateOfBirthTitle, false);
            Bind(ViewModel.NextButton, _nextButton);
        }

        /// <summary>
        /// Looks the date input up again on each call instead of caching it, so the picker gets
        /// whatever Inputs holds at that moment.
        /// </summary>
        private Presentation.Contract.Inputs.FormInput<string> GetDateOfBirthInput()
        {
            return (Presentation.Contract.Inputs.FormInput<string>)ViewModel.Inputs
                .First(input => input.MetaData == InputMetaData.DateOfBirth);
        }

        protected override void OnKeyboardVisibilityChanged(object sender, SoftwareKeyboardEventArgs args)
        {
            // Hides the next button while the keyboard is up.
            ToggleViewVisibility(_nextButton, !args.IsVisible);
        }

        protected override Color GetStatusBarColor() 
            => Resources.GetColor(Resource.Color.colorPrimaryDark, Theme);

        protected override void OnBindingsDetached()
        {
            base.OnBindingsDetached();

            // Unsubscribes the stored delegates so attaching again later does not leave two pairs
            // of handlers firing.
            _dateOfBirth.Click -= _dobClick;
            _dateOfBirth.FocusChange -= _dobFocusChange;
        }
    }
}
