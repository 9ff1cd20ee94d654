/*
 * Collects a citizenship certificate's acquisition date, given and family names, date of birth and
 * a consent tick, and displays a document identifier. OnViewModelLoaded inflates the layout, fills
 * the view fields and builds click and focus handlers for the two date fields. AttachBindings
 * attaches those handlers and binds each view model field, the banner, the title and the back,
 * submit and help commands. OnBindingsDetached removes the same four handlers. AttachBindings
 * dereferences the fields set in OnViewModelLoaded, so that method has to have run first.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using System;
using pribeRel.Presentation.Contract.Steps.CitizenshipCertificate;
using pribeRel.Droid.Events.Keyboard;
using pribeRel.Droid.Views;

namespace pribeRel.Droid.Steps.CitizenshipCertificate
{
    [Activity(Label = "pribeRel", 
              Theme = "@style/pribeRel.Theme", 
              WindowSoftInputMode = SoftInput.AdjustResize,
            ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class CaptureCitizenshipCertificateDetailsManuallyActivity : StepActivity<CitizenshipCertificateDocumentManualViewModel>
    {
        RelativeLayout _screenTitle;
        TextView _actionTitle;
        /// <summary>
        /// These are protected so derived activities can use the buttons. _submitButton is also
        /// toggled by keyboard visibility.
        /// </summary>
        protected Button _helpButton;
        protected Button _submitButton;
        DirectionalTextView _documentIdView;
        TextView _acquisitionDateTitle;
        EditText _acquisitionDateValue;
        TextView _acquisitionDateError;
        /// <summary>
        /// Each date field's delegates are stored so that OnBindingsDetached can remove the same
        /// instances. C# event removal matches by delegate, so a new lambda would leave the old one
        /// attached.
        /// </summary>
        EventHandler _acquisitionDateClick;
        EventHandler<View.FocusChangeEventArgs> _acquisitionDateFocusChange;
        TextView _givenNameTitle;
        EditText _givenNameValue;
        TextView _givenNameError;

        TextView _familyNameTitle;
        EditText _familyNameValue;
        TextView _familyNameError;

        TextView _dateOfBirthTitle;
        EditText _dateOfBirthValue;
        TextView _dateOfBirthError;
        EventHandler _dateOfBirthClick;
        EventHandler<View.FocusChangeEventArgs> _dateOfBirthFocusChange;

        CheckBox _consent;
        TextView _consentTitle;
        TextView _consentError;

        ImageView _infoIcon;
        TextViewHTML _banner;
        View _bannerContainer;

        protected override void OnViewModelLoaded()
        {
            SetActionBar(Resource.Layout.custom_actionbar, ViewModel.Title.Label);
            // Every FindViewById below depends on its id existing in this layout. A missing id
            // returns null, and the later Bind or handler hookup would then get a null view.
            SetContentView(Resource.Layout.activity_capture_visa_details_manually);

            this.
                BackButton = FindViewById<ImageButton>(Resource.Id.action_bar_back);
            _screenTitle = FindViewById<RelativeLayout>(Resource.Id.toolbar);
            _actionTitle = FindViewById<TextView>(Resource.Id.tv_title);
            _helpButton = FindViewById<Button>(Resource.Id.button_help);
            _submitButton = FindViewById<Button>(Resource.Id.button_submit);

            // The document id is a DirectionalTextView, and it is bound without the error and
            // title views that the editable fields take.
            _documentIdView = FindViewById<DirectionalTextView>(Resource.Id.enter_manually_document_id);

            _acquisitionDateTitle = FindViewById<TextView>(Resource.Id.enter_manually_acquisition_date_title);
            _acquisitionDateValue = FindViewById<EditText>(Resource.Id.enter_manually_acquisition_date_value);
            _acquisitionDateError = FindViewById<TextView>(Resource.Id.enter_manually_acquisition_date_error);

            _banner = FindViewById<TextViewHTML>(Resource.Id.banner_text);
            _infoIcon = FindViewById<ImageView>(Resource.Id.banner_icon);
            _bannerContainer = FindViewById<LinearLayout>(Resource.Id.banner_container);

            // Each date field gets its own pair of handlers, so the picker knows which view model
            // field to fill. ViewModel.AcquisitionDate is read when the handler fires.
            _acquisitionDateClick = (sender, args) => ShowDatePicker(ViewModel.AcquisitionDate);
            _acquisitionDateFocusChange = (sender, args) =>
            {
                // Only focus gain opens the picker; focus loss raises the same event and is
                // ignored.
                if (args.HasFocus) ShowDatePicker(ViewModel.AcquisitionDate);
            };

            _givenNameTitle = FindViewById<TextView>(Resource.Id.enter_manually_given_name_title);
            _givenNameValue = FindViewById<EditText>(Resource.Id.enter_manually_given_name_value);
            _givenNameError = FindViewById<TextView>(Resource.Id.enter_manually_given_name_error);

            _familyNameTitle = FindViewById<TextView>(Resource.Id.enter_manually_family_name_title);
            _familyNameValue = FindViewById<EditText>(Resource.Id.enter_manually_family_name_value);
            _familyNameError = FindViewById<TextView>(Resource.Id.enter_manually_family_name_error);

            _dateOfBirthTitle = FindViewById<TextView>(Resource.Id.enter_manually_date_of_birth_title);
            _dateOfBirthValue = FindViewById<EditText>(Resource.Id.enter_manually_date_of_birth_value);
            _dateOfBirthError = FindViewById<TextView>(Resource.Id.enter_manually_date_of_birth_error);

            _dateOfBirthClick = (sender, args) => ShowDatePicker(ViewModel.DateOfBirth);
            _dateOfBirthFocusChange = (sender, args) =>
            {
                if (args.HasFocus) ShowDatePicker(ViewModel.DateOfBirth);
            };

            _consent = FindViewById<CheckBox>(Resource.Id.enter_manually_confirmation);
            _consentTitle = FindViewById<TextView>(Resource.Id.enter_manually_confirmation_title);
            _consentError = FindViewById<TextView>(Resource.Id.enter_manually_confirmation_error);
        }

        protected override void AttachBindings()
        {
            base.AttachBindings();

            // These four subscriptions are added here and removed in OnBindingsDetached, so the
            // two methods must list the same handlers.
            _acquisitionDateValue.Click += _acquisitionDateClick;
            _acquisitionDateValue.FocusChange += _acquisitionDateFocusChange;

            _dateOfBirthValue.Click += _dateOfBirthClick;
            _dateOfBirthValue.FocusChange += _dateOfBirthFocusChange;

            Bind(ViewModel.DocumentId, _documentIdView);

            // The last Bind argument is true for acquisition date and both names, and false for
            // date of birth.
            Bind(ViewModel.AcquisitionDate, _acquisitionDateValue, _acquisitionDateError, _acquisitionDateTitle, true);

            Bind(ViewModel.GivenName, _givenNameValue, _givenNameError, _givenNameTitle, true);
            Bind(ViewModel.FamilyName, _familyNameValue, _familyNameError, _familyNameTitle, true);
            Bind(ViewModel.DateOfBirth, _dateOfBirthValue, _dateOfBirthError, _dateOfBirthTitle, false);

            Bind(ViewModel.ConsentProvided, _consent, _consentError, _consentTitle);

            Bind(ViewModel.Back, BackButton);
            Bind(ViewModel.Submit, _submitButton, true);
            Bind(ViewModel.Help, _helpButton);

            Bind(ViewModel.Title, _actionTitle, _screenTitle);

            Bind(ViewModel.Information, _infoIcon, _banner);
        }

        protected override void OnKeyboardVisibilityChanged(object sender, SoftwareKeyboardEventArgs args)
        {
            // While the keyboard is up, IsVisible is true and false is passed, toggling the submit
            // button for the shrunken AdjustResize window. It gets true once the keyboard closes.
            ToggleViewVisibility(_submitButton, !args.IsVisible);
        }

        protected override void OnBindingsDetached()
        {
            base.OnBindingsDetached();

            // This mirrors the four subscriptions from AttachBindings, so a later reattach does
            // not add a second handler to either date field.
            _dateOfBirthValue.Click -= _dateOfBirthClick;
            _dateOfBirthValue.FocusChange -= _dateOfBirthFocusChange;

            _acquisitionDateValue.Click -= _acquisitionDateClick;
            _acquisitionDateValue.FocusChange -= _acquisitionDateFocusChange;
        }
    }
}
