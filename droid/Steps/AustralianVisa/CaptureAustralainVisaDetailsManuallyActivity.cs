/*
 * An Android step screen where the user types Australian visa details (document number, given and
 * family names, date of birth) and ticks a consent box, all backed by AustralianVisaViewModel.
 * OnViewModelLoaded sets the action bar and layout, looks up every widget and builds the
 * date-of-birth handlers. AttachBindings then hooks those handlers and ties each field, its title
 * and its error label, the information banner, the screen title and the back, submit and help
 * buttons to the view model. OnBindingsDetached unhooks the handlers. The binding methods read
 * fields that are assigned only in OnViewModelLoaded, so they rely on it having run first.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using System;
using pribeRel.Presentation.Contract.Steps.AustralianVisa;
using pribeRel.Droid.Events.Keyboard;
using GalaSoft.MvvmLight.Helpers;
using System.Linq.Expressions;
using pribeRel.Droid.Views;

namespace pribeRel.Droid.Steps.AustralianVisa
{
    [Activity(Label = "pribeRel", 
              Theme = "@style/pribeRel.Theme", 
              WindowSoftInputMode = SoftInput.AdjustResize,
            ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class CaptureAustralainVisaDetailsManuallyActivity : StepActivity<AustralianVisaViewModel>
    {
        private EditText _documentNumber;
        private EditText _givenName;
        private EditText _familyName;
        private EditText _dateOfBirth;
        private CheckBox _consent;

        private RelativeLayout _screenTitle;
        private TextView _actionTitle;

        private ImageView _infoIcon;
        private TextView _documentNumberTitle;
        private TextView _givenNameTitle;
        private TextView _familyNameTitle;
        private TextView _dateOfBirthTitle;
        private TextView _consentTitle;

        private TextView _documentNumberError;
        private TextView _givenNameError;
        private TextView _familyNameError;
        private TextView _dateOfBirthError;
        private TextView _consentError;

        protected Button NextButton;
        protected Button HelpButton;

        /// <summary>
        /// Both handlers are kept in fields so that OnBindingsDetached can remove the very delegate
        /// instances that were attached; removing a fresh lambda would not match and would leave
        /// the subscription in place.
        /// </summary>
        private EventHandler _dobClick;
        private EventHandler<View.FocusChangeEventArgs> _dobFocusChange;
        private TextViewHTML _banner;
        private View _bannerContainer;

        protected override void OnViewModelLoaded()
        {
            // The action bar is set up with the view model's title label before the main layout is
            // inflated.
            SetActionBar(Resource.Layout.custom_actionbar, ViewModel.Title.Label);
            SetContentView(Resource.Layout.activity_capture_australian_visa_details_manually);

            // BackButton is inherited from the base activity, and AttachBindings binds it to
            // ViewModel.Back.
            this.
                BackButton = FindViewById<ImageButton>(Resource.Id.action_bar_back);

            HelpButton = FindViewById<Button>(Resource.Id.button_help);
            NextButton = FindViewById<Button>(Resource.Id.button_submit);

            _screenTitle = FindViewById<RelativeLayout>(Resource.Id.toolbar);
            _actionTitle = FindViewById<TextView>(Resource.Id.tv_title);

            _documentNumber = FindViewById<EditText>(Resource.Id.enter_manually_australian_visa_number_value);
            _givenName = FindViewById<EditText>(Resource.Id.enter_manually_given_name_value);
            _familyName = FindViewById<EditText>(Resource.Id.enter_manually_family_name_value);
            _dateOfBirth = FindViewById<EditText>(Resource.Id.enter_manually_date_of_birth_value);
            _consent = FindViewById<CheckBox>(Resource.Id.enter_manually_confirmation);


            _documentNumberTitle = FindViewById<TextView>(Resource.Id.enter_manually_australian_visa_number_title);
            _givenNameTitle = FindViewById<TextView>(Resource.Id.enter_manually_given_name_title);
            _familyNameTitle = FindViewById<TextView>(Resource.Id.enter_manually_family_name_title);
            _dateOfBirthTitle = FindViewById<TextView>(Resource.Id.enter_manually_date_of_birth_title);
            _consentTitle = FindViewById<TextView>(Resource.Id.enter_manually_confirmation_title);

            _documentNumberError = FindViewById<TextView>(Resource.Id.enter_manually_australian_visa_number_error);
            _givenNameError = FindViewById<TextView>(Resource.Id.enter_manually_given_name_error);
            _familyNameError = FindViewById<TextView>(Resource.Id.enter_manually_family_name_error);
            _dateOfBirthError = FindViewById<TextView>(Resource.Id.enter_manually_date_of_birth_error);
            _consentError = FindViewById<TextView>(Resource.Id.enter_manually_confirmation_error);

            _banner = FindViewById<TextViewHTML>(Resource.Id.banner_text);
            _infoIcon = FindViewById<ImageView>(Resource.Id.banner_icon);
            _bannerContainer = FindViewById<LinearLayout>(Resource.Id.banner_container);

            // ViewModel.DateOfBirth is read each time an event fires, not when the lambda is
            // built. A click and gaining focus both call ShowDatePicker, while losing focus does
            // nothing because only HasFocus is checked.
            _dobClick = (sender, args) => ShowDatePicker(ViewModel.DateOfBirth);
            _dobFocusChange = (sender, args) =>
            {
                if (args.HasFocus) ShowDatePicker(ViewModel.DateOfBirth);
            };
        }

        protected override void AttachBindings()
        {
            // The base bindings are attached before this screen adds its own.
            base.AttachBindings();

            _dateOfBirth.Click += _dobClick;
            _dateOfBirth.FocusChange += _dobFocusChange;

            Bind(ViewModel.VisaDocumentNumber, _documentNumber, _documentNumberError, _documentNumberTitle, true);
            Bind(ViewModel.GivenName, _givenName, _givenNameError, _givenNameTitle, true);
            Bind(ViewModel.FamilyName, _familyName, _familyNameError, _familyNameTitle, true);
            Bind(ViewModel.DateOfBirth, _dateOfBirth, _dateOfBirthError, _dateOfBirthTitle, false);
            Bind(ViewModel.ConsentProvided, _consent, _consentError, _consentTitle);
            Bind(ViewModel.Information, _infoIcon, _banner);
            // Gone, unlike Invisible, also frees the banner container's space in the layout while
            // Information.Visible is false.
            Bind(()=>
            {
                _bannerContainer.Visibility = ViewModel.Information.Visible ? ViewStates.Visible : ViewStates.Gone;
            },
            ()=>ViewModel.Information.Visible);

            Bind(ViewModel.Back, BackButton);
            Bind(ViewModel.Submit, NextButton, true);
            Bind(ViewModel.Help, HelpButton);

            Bind(ViewModel.Title, _actionTitle, _screenTitle);
        }

        protected override void OnKeyboardVisibilityChanged(object sender, SoftwareKeyboardEventArgs args)
        {
            // The Next button is hidden while the soft keyboard is shown and restored when it
            // hides. Because the activity uses AdjustResize, the keyboard shrinks the window.
            ToggleViewVisibility(NextButton, !args.IsVisible);
        }

        protected override void OnBindingsDetached()
        {
            base.OnBindingsDetached();

            // These are the same delegate instances attached in AttachBindings, so the date field
            // stops calling ShowDatePicker once bindings are detached.
            _dateOfBirth.Click -= _dobClick;
            _dateOfBirth.FocusChange -= _dobFocusChange;
        }
    }
}
