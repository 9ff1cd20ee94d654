/*
 * Base screen for entering or correcting driver licence details, shared by the manual and the OCR
 * variants. OnViewModelLoaded inflates the layout, looks up every input, title, error and button
 * view, and builds the date of birth handlers. AttachBindings then wires those views to the view
 * model's inputs, found by their metadata, and subscribes the handlers; OnBindingsDetached removes
 * the handlers again. Subclasses reach the buttons through protected fields and decide which
 * commands to bind and which buttons to hide. Tapping or focusing the date of birth field opens a
 * date picker rather than accepting typed text.
 */
using Android.App;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using GalaSoft.MvvmLight.Helpers;
using pribeRel.Droid.Events.Keyboard;
using pribeRel.Droid.Views;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Inputs;
using pribeRel.Presentation.Contract.Steps.DriverLicence;
using System;
using System.Linq;

namespace pribeRel.Droid.Steps.DriverLicence
{
    public class DriverLicenceDetailsActivity<TViewModel> : StepActivity<TViewModel>
        where TViewModel : DriverLicenceDocumentViewModel
    {
        private TextView _actionTitle;
        private RelativeLayout _screenTitle;
        private EditText _licenceNumber, _givenName, _familyName, _dateOfBirth;
        private Spinner _state;
        private CheckBox _consent;
        private TextView _licenceNumberTitle, _givenNameTitle, _familyNameTitle, _dateOfBirthTitle, _stateTitle, _consentTitle;
        private TextView _licencetNumberError, _givenNameError, _familyNameError, _dateOfBirthError, _stateError, _consentError;

        /// <summary>
        /// Protected so the subclasses can hide these buttons or bind their own commands to them;
        /// this class itself only toggles NextButton.
        /// </summary>
        protected Button RescanButton, NextButton, HelpButton, CancelButton;
        protected View ButtonHorizontalGapView;

        private DirectionalTextView _middleNameView;

        /// <summary>
        /// The handlers are kept in fields so the exact same delegate instances can be removed in
        /// OnBindingsDetached; a new lambda written there would unsubscribe nothing.
        /// </summary>
        private EventHandler _dobClick;
        private EventHandler<View.FocusChangeEventArgs> _dobFocusChange;

        private TextViewHTML _banner;
        private ImageView _informationIcon;
        private View _bannerContainer;

        protected override void OnViewModelLoaded()
        {
            // The layout is inflated before any FindViewById call below, which would otherwise
            // return null.
            SetContentView(Resource.Layout._5_driverlicencedetails_activity);

            SetActionBar(Resource.Id.stepActivityToolbar, ViewModel.Title);

            _actionTitle = FindViewById<TextView>(Resource.Id.actionTitle);
            _screenTitle = FindViewById<RelativeLayout>(Resource.Id.screenBarTitle);

            BackButton = FindViewById<ImageButton>(Resource.Id.backButton);
            HelpButton = FindViewById<Button>(Resource.Id.moreHelp);
            NextButton = FindViewById<Button>(Resource.Id.nextButton);
            RescanButton = FindViewById<Button>(Resource.Id.rescanButton);
            CancelButton = FindViewById<Button>(Resource.Id.cancelButton);
            ButtonHorizontalGapView = FindViewById<View>(Resource.Id.buttonHorizontalGap);

            _licenceNumber = FindViewById<EditText>(Resource.Id.dlInput);
            _givenName = FindViewById<EditText>(Resource.Id.givenNameInput);
            _familyName = FindViewById<EditText>(Resource.Id.familyNameInput);
            _dateOfBirth = FindViewById<EditText>(Resource.Id.dobInput);
            _state = FindViewById<Spinner>(Resource.Id.stateList);
            _consent = FindViewById<CheckBox>(Resource.Id.consentCheckBox);

            _licenceNumberTitle = FindViewById<TextView>(Resource.Id.dlTitle);
            _givenNameTitle = FindViewById<TextView>(Resource.Id.givenNameTitle);
            _familyNameTitle = FindViewById<TextView>(Resource.Id.familyNameTitle);
            _dateOfBirthTitle = FindViewById<TextView>(Resource.Id.dobTitle);
            _stateTitle = FindViewById<TextView>(Resource.Id.stateTitle);
            _consentTitle = FindViewById<TextView>(Resource.Id.consentTitle);

            _licencetNumberError = FindViewById<TextView>(Resource.Id.dlError);
            _givenNameError = FindViewById<TextView>(Resource.Id.givenNameError);
            _familyNameError = FindViewById<TextView>(Resource.Id.familyNameError);
            _dateOfBirthError = FindViewById<TextView>(Resource.Id.dobError);
            _stateError = FindViewById<TextView>(Resource.Id.stateError);
            _consentError = FindViewById<TextView>(Resource.Id.consentError);

            _banner = FindViewById<TextViewHTML>(Resource.Id.banner);
            _informationIcon = FindViewById<ImageView>(Resource.Id.informationIcon);
            // Typed as View although it is looked up as a LinearLayout, because only its
            // Visibility is changed.
            _bannerContainer = FindViewById<LinearLayout>(Resource.Id.bannerContainer);

            _middleNameView = FindViewById<DirectionalTextView>(Resource.Id.middleNameText);

            // Both handlers open the picker preset to the view model's current DateOfBirth value.
            _dobClick = (sender, args) =>
            {
                ShowDatePicker(ViewModel.DateOfBirth);
            };

            _dobFocusChange = (sender, args) =>
            {
                // Only gaining focus opens the picker; losing focus also fires this handler and
                // must not reopen it.
                if (args.HasFocus)
                {
                    ShowDatePicker(ViewModel.DateOfBirth);
                }
            };
        }

        protected override void AttachBindings()
        {
            base.AttachBindings();

            // Subscribed here rather than in OnViewModelLoaded, so that each subscription is
            // paired with its removal in OnBindingsDetached.
            _dateOfBirth.Click += _dobClick;
            _dateOfBirth.FocusChange += _dobFocusChange;

            Bind(ViewModel.ScreenBar, _actionTitle, _screenTitle);

            // Each input is located by its metadata and bound together with its error and title
            // views. The middle name goes to a single display view that has no error or title.
            Bind(GetInput<string>(InputMetaData.DriverLicenceDocumentNumber), _licenceNumber, _licencetNumberError, _licenceNumberTitle, true);
            Bind(GetInput<string>(InputMetaData.GivenName), _givenName, _givenNameError, _givenNameTitle, true);
            Bind(GetInput<string>(InputMetaData.MiddleName), _middleNameView);
            Bind(GetInput<string>(InputMetaData.FamilyName), _familyName, _familyNameError, _familyNameTitle, true);
            Bind(GetInput<string>(InputMetaData.DateOfBirth), _dateOfBirth, _dateOfBirthError, _dateOfBirthTitle);
            // These casts require the view model to hold a MultipleChoiceInput for the state and a
            // ConsentInput for consent; any other subtype throws an InvalidCastException here.
            Bind((MultipleChoiceInput<string>)GetInput<string>(InputMetaData.DriverLicenceState), _state, _stateError, _stateTitle);
            Bind((ConsentInput)GetInput<bool>(InputMetaData.Consent), _consent, _consentError, _consentTitle);

            Bind(ViewModel.PageBanner, _informationIcon, _banner);

            // Shows or collapses the banner container whenever PageBanner.Visible changes. Gone
            // removes the container's space from the layout, unlike Invisible.
            var bannerBinding = new GalaSoft.MvvmLight.Helpers.Binding<bool, bool>(
                    ViewModel.PageBanner,
                    () => ViewModel.PageBanner.Visible
                ).WhenSourceChanges(() =>
                {
                    _bannerContainer.Visibility = ViewModel.PageBanner.Visible ? ViewStates.Visible : ViewStates.Gone;
                });

            // Registered with AddBinding alongside the bindings made through Bind.
            AddBinding(bannerBinding);
        }

        private FormInput<T> GetInput<T>(InputMetaData metaData)
            where T : IComparable
        {
            // First throws an InvalidOperationException when no input carries the metadata, and
            // the cast throws an InvalidCastException when the input's value type is not T. Both
            // surface as failures in AttachBindings.
            var input = ViewModel.Inputs.First(input => input.MetaData == metaData);

            return (FormInput<T>)input;
        }

        protected override void OnKeyboardVisibilityChanged(object sender, SoftwareKeyboardEventArgs args)
        {
            // Hides Next while the software keyboard is up and shows it again when the keyboard
            // closes.
            ToggleViewVisibility(NextButton, !args.IsVisible);
        }

        protected override void OnBindingsDetached()
        {
            base.OnBindingsDetached();

            // Removes the same delegates that AttachBindings added, so a later AttachBindings does
            // not subscribe them twice.
            _dateOfBirth.Click -= _dobClick;
            _dateOfBirth.FocusChange -= _dobFocusChange;
        }
    }
}
