/*
 * Drives the birth certificate details form on Android. Once the view model is loaded it looks up
 * the form's views. It then ties each view model control to its field, error label and title, and
 * shows or hides several containers as the view model's visibility flags change. OnViewModelLoaded
 * must run before AttachBindings, because the bindings and listeners use the views and handler
 * delegates it assigns. The two date fields open a date picker on a tap or when they gain focus,
 * and OnBindingsDetached removes those listeners using the same delegate instances. The submit
 * button is hidden while the software keyboard is on screen.
 */
using System;
using System.Linq.Expressions;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using GalaSoft.MvvmLight.Helpers;
using pribeRel.Application;
using pribeRel.Droid.Events.Keyboard;
using pribeRel.Droid.Views;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Controls;
using pribeRel.Presentation.Contract.Steps.BirthCertificate;

namespace pribeRel.Droid.Steps.BirthCertificate
{
    [Activity(
        Label = "pribeRel",
        ScreenOrientation = ScreenOrientation.Portrait,
        Theme = "@style/pribeRel.Theme",
        WindowSoftInputMode = SoftInput.StateHidden
    )]
    public class CaptureBirthCertificateDetailsActivity : StepActivity<BirthCertificateDocumentViewModel>
    {
        private TextView _actionTitle;
        private RelativeLayout _screenTitle;
        private TextView _mandatoryIndicatorLabel;
        private Spinner _state;
        private View _informationContainer;
        private TextViewHTML _information;
        private ImageView _informationIcon;
        private View _inputFormContainer;
        private DirectionalTextView _registrationNumberContainer;
        private DirectionalTextView _registrationDateContainer;
        private EditText _givenName;
        private EditText _familyName;
        private EditText _dateOfBirth;
        private EditText _registrationDate;
        private CheckBox _consent;
        private TextView _stateTitle;
        private TextView _givenNameTitle;
        private TextView _familyNameTitle;
        private TextView _dateOfBirthTitle;
        private TextView _consentTitle;
        private TextView _stateError;
        private TextView _givenNameError;
        private TextView _familyNameError;
        private TextView _dateOfBirthError;
        private TextView _consentError;
        private Button _nextButton;
        private Button _helpButton;

        /// <summary>
        /// The date field listeners are kept in fields so OnBindingsDetached can remove the exact
        /// delegates that AttachBindings added. Removing a newly written lambda would match nothing
        /// and leave the old listener subscribed.
        /// </summary>
        private EventHandler _dobClick;
        private EventHandler<View.FocusChangeEventArgs> _dobFocusChange;
        private EventHandler _registrationDateClick;
        private EventHandler<View.FocusChangeEventArgs> _registrationDateFocusChange;

        protected override void OnViewModelLoaded()
        {
            SetActionBar(Resource.Layout.LayoutActionBarCenterClose, "Birth certificate");
            _actionTitle = FindViewById<TextView>(Resource.Id.action_title);
            _screenTitle = FindViewById<RelativeLayout>(Resource.Id.screen_title);
            SetContentView(Resource.Layout.ActivityCaptureBirthCertificateDetails);

            BackButton = FindViewById<ImageButton>(Resource.Id.back_navigation_button);
            _helpButton = FindViewById<Button>(Resource.Id.href_button);
            _nextButton = FindViewById<Button>(Resource.Id.button_action);
            _nextButton.Text = "Submit";
            _mandatoryIndicatorLabel = FindViewById<TextView>(Resource.Id.mandatory_indicator_label);
            _state = FindViewById<Spinner>(Resource.Id.state);
            _informationContainer = FindViewById<View>(Resource.Id.informationContainer);
            _information = FindViewById<TextViewHTML>(Resource.Id.information);
            _informationIcon = FindViewById<ImageView>(Resource.Id.informationIcon);
            _inputFormContainer = FindViewById<View>(Resource.Id.inputFormContainer);
            _registrationNumberContainer = FindViewById<DirectionalTextView>(Resource.Id.RegistrationNumberContainer);
            _registrationDateContainer = FindViewById<DirectionalTextView>(Resource.Id.RegistrationDateContainer);
            _givenName = FindViewById<EditText>(Resource.Id.GivenNameTextField);
            _familyName = FindViewById<EditText>(Resource.Id.FamilyNameTextField);
            _dateOfBirth = FindViewById<EditText>(Resource.Id.DOBTextField);
            // This field is searched for inside its own container rather than the whole activity.
            // FindViewById returns the first match, and a generic id such as TextField may also
            // occur inside other DirectionalTextView containers, such as the registration number
            // one.
            _registrationDate = _registrationDateContainer.FindViewById<EditText>(Resource.Id.TextField);
            _consent = FindViewById<CheckBox>(Resource.Id.ConsentCheckbox);
            _stateTitle = FindViewById<TextView>(Resource.Id.state_title);
            _givenNameTitle = FindViewById<TextView>(Resource.Id.GivenNameTextFieldTitle);
            _familyNameTitle = FindViewById<TextView>(Resource.Id.FamilyNameTextFieldTitle);
            _dateOfBirthTitle = FindViewById<TextView>(Resource.Id.DOBTextFieldTitle);
            _consentTitle = FindViewById<TextView>(Resource.Id.ConsentTitle);
            _stateError = FindViewById<TextView>(Resource.Id.stateError);
            _givenNameError = FindViewById<TextView>(Resource.Id.GivenNameTextFieldError);
            _familyNameError = FindViewById<TextView>(Resource.Id.FamilyNameTextFieldError);
            _dateOfBirthError = FindViewById<TextView>(Resource.Id.DOBTextFieldError);
            _consentError = FindViewById<TextView>(Resource.Id.ConsentError);

            // The lambda reads ViewModel.DateOfBirth when it fires, so the picker gets whichever
            // control the view model holds at that moment.
            _dobClick = (sender, args) => ShowDatePicker(ViewModel.DateOfBirth);
            // Gaining focus also opens the picker, so reaching the field without a tap still shows
            // it. A tap on a field that already has focus raises no focus change, which is why the
            // Click handler is subscribed as well.
            _dobFocusChange = (sender, args) =>
            {
                if (args.HasFocus)
                    ShowDatePicker(ViewModel.DateOfBirth);
            };
            _registrationDateClick = (sender, args) => ShowDatePicker(ViewModel.RegistrationDate);
            _registrationDateFocusChange = (sender, args) =>
            {
                if (args.HasFocus)
                    ShowDatePicker(ViewModel.RegistrationDate);
            };
        }

        protected override void AttachBindings()
        {
            base.AttachBindings();

            // Listeners added here are removed in OnBindingsDetached. Each attach must be paired
            // with a detach, or a single tap would open the picker once per extra subscription.
            _dateOfBirth.Click += _dobClick;
            _dateOfBirth.FocusChange += _dobFocusChange;
            _registrationDate.Click += _registrationDateClick;
            _registrationDate.FocusChange += _registrationDateFocusChange;

            Bind(ViewModel.ScreenBar, _actionTitle, _screenTitle);
            Bind(ViewModel.MandatoryIndicator, _mandatoryIndicatorLabel);
            Bind(ViewModel.State, _state, _stateError, _stateTitle);
            Bind(ViewModel.GivenName, _givenName, _givenNameError, _givenNameTitle, true);
            Bind(ViewModel.FamilyName, _familyName, _familyNameError, _familyNameTitle, true);
            Bind(ViewModel.DateOfBirth, _dateOfBirth, _dateOfBirthError, _dateOfBirthTitle, false);
            Bind(ViewModel.RegistrationNumber, _registrationNumberContainer);
            Bind(ViewModel.RegistrationDate, _registrationDateContainer);
            Bind(ViewModel.ConsentProvided, _consent, _consentError, _consentTitle);
            Bind(ViewModel.SubmitButton, _nextButton, true);
            Bind(ViewModel.PreviousButton, BackButton);
            Bind(ViewModel.HelpButton, _helpButton);
            Bind(ViewModel.PageBanner, _informationIcon, _information);
            BindVisibility(ViewModel.PageBanner, _informationContainer);

            // The binding watches the control's Visible flag and, on each change, sets the
            // container to Visible or Gone, so a hidden form takes no layout space. The update
            // goes through RunOnUiThread because Android views may only be changed on the UI
            // thread, while the change may be raised on another thread.
            var inputFormBinding = new Binding<bool, bool>(ViewModel.ShowInputForm, () => ViewModel.ShowInputForm.Visible)
                                       .WhenSourceChanges(() =>
                                       {
                                           RunOnUiThread(() => _inputFormContainer.Visibility = ViewModel.ShowInputForm.Visible ? ViewStates.Visible : ViewStates.Gone);
                                       });
            AddBinding(inputFormBinding);

            var registrationNumberBinding = new Binding<bool, bool>(ViewModel.RegistrationNumber, () => ViewModel.RegistrationNumber.Visible)
                                                .WhenSourceChanges(() =>
                                                {
                                                    RunOnUiThread(() => _registrationNumberContainer.Visibility = ViewModel.RegistrationNumber.Visible ? ViewStates.Visible : ViewStates.Gone);
                                                });
            AddBinding(registrationNumberBinding);

            var registrationDateBinding = new Binding<bool, bool>(ViewModel.RegistrationDate, () => ViewModel.RegistrationDate.Visible)
                                              .WhenSourceChanges(() =>
                                              {
                                                  RunOnUiThread(() => _registrationDateContainer.Visibility = ViewModel.RegistrationDate.Visible ? ViewStates.Visible : ViewStates.Gone);
                                              });
            AddBinding(registrationDateBinding);

            // The current flags are applied directly here rather than waiting for a change
            // notification from the bindings above. For example, with ShowInputForm.Visible false
            // the form container starts out Gone.
            _informationContainer.Visibility = ViewModel.PageBanner.Visible ? ViewStates.Visible : ViewStates.Gone;
            _inputFormContainer.Visibility = ViewModel.ShowInputForm.Visible ? ViewStates.Visible : ViewStates.Gone;
            _registrationNumberContainer.Visibility = ViewModel.RegistrationNumber.Visible ? ViewStates.Visible : ViewStates.Gone;
            _registrationDateContainer.Visibility = ViewModel.RegistrationDate.Visible ? ViewStates.Visible : ViewStates.Gone;
        }

        /// <summary>
        /// Shared form of the visibility pattern above: a LabelControl's Visible flag switches the
        /// view between Visible and Gone, always on the UI thread. In this file only the page
        /// banner uses it.
        /// </summary>
        private void BindVisibility(LabelControl labelViewModel, View view)
        {
            Binding visibilityBinding = new Binding<bool, bool>(labelViewModel, () => labelViewModel.Visible)
                                            .WhenSourceChanges(() =>
                                            {
                                                RunOnUiThread(() => view.Visibility = labelViewModel.Visible ? ViewStates.Visible : ViewStates.Gone);
                                            });
            AddBinding(visibilityBinding);
        }

        /// <summary>
        /// Passing the negated IsVisible flag hides the submit button while the software keyboard
        /// is showing and shows it again once the keyboard closes.
        /// </summary>
        protected override void OnKeyboardVisibilityChanged(object sender, SoftwareKeyboardEventArgs args)
        {
            ToggleViewVisibility(_nextButton, !args.IsVisible);
        }

        /// <summary>
        /// Base cleanup runs first, then the four date field listeners are removed. The handler
        /// fields stay set, so a later AttachBindings can subscribe the same delegates again.
        /// </summary>
        protected override void OnBindingsDetached()
        {
            base.OnBindingsDetached();

            _dateOfBirth.Click -= _dobClick;
            _dateOfBirth.FocusChange -= _dobFocusChange;
            _registrationDate.Click -= _registrationDateClick;
            _registrationDate.FocusChange -= _registrationDateFocusChange;
        }
    }
}
