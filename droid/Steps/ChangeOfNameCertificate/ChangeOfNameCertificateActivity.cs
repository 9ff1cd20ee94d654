/*
 * Lets the user fill in a change-of-name certificate's details. OnViewModelLoaded sets the action
 * bar and content layout and stores every view it needs, and AttachBindings then ties each view
 * model control to its views, so it depends on those fields already being filled. The input form
 * and the state information box are shown or hidden as their controls' Visible flags change. The
 * date-of-birth handlers live in fields so that OnBindingsDetached can remove exactly what
 * AttachBindings added. Keyboard changes hide the bottom buttons, and a visible page error slides
 * the summary dropdown up.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using GalaSoft.MvvmLight.Helpers;
using pribeRel.Droid.Events.Keyboard;
using pribeRel.Droid.Views.DropDownView;
using pribeRel.Presentation.Contract.Controls;
using pribeRel.Presentation.Contract.Steps.Linking.Document;

namespace pribeRel.Droid.Steps.ChangeOfNameCertificate
{
    /// <summary>
    /// AdjustResize makes the window shrink when the soft keyboard opens, which goes with the
    /// keyboard handler below; the screen is locked to portrait.
    /// </summary>
    [Activity(Label = "pribeRel", Theme = "@style/pribeRel.Theme", WindowSoftInputMode = SoftInput.AdjustResize, ScreenOrientation = ScreenOrientation.Portrait)]
    public class ChangeOfNameCertificateActivity : StepActivity<ChangeOfNameCertificateDocumentManualViewModel>
    {
        /// <summary>
        /// Summary dropdown: it is filled from the view model's summary text in AttachBindings and
        /// slid up by UpdatePageError when a page error is shown.
        /// </summary>
        DropDownView _dropdownView;

        Button _helpButton;
        RelativeLayout _screenTitle;
        TextView _actionTitle;

        TextView _stateTitle;
        Spinner _state;
        TextView _stateError;
        View _stateInformationContainer;
        Views.TextViewHTML _stateInformation;
        ImageView _infoIcon;

        View _inputFormContainer;
        TextView _currentGivenNameTitle;
        EditText _currentGivenName;
        TextView _currentGivenNameError;
        TextView _currentFamilyNameTitle;
        EditText _currentFamilyName;
        TextView _currentFamilyNameError;

        TextView _previousGivenNameTitle;
        EditText _previousGivenName;
        TextView _previousGivenNameError;
        TextView _previousFamilyNameTitle;
        EditText _previousFamilyName;
        TextView _previousFamilyNameError;
        TextView _dateOfBirthTitle;
        EditText _dateOfBirth;
        TextView _dateOfBirthError;
        /// <summary>
        /// Both date-of-birth handlers are kept as fields because removing an event handler needs
        /// the same delegate instance that was added; a fresh lambda in OnBindingsDetached would
        /// leave the original subscribed.
        /// </summary>
        EventHandler _dobClick;
        EventHandler<View.FocusChangeEventArgs> _dobFocusChange;
        TextView _registrationNumberTitle;
        EditText _registrationNumber;
        TextView _registrationNumberError;
        TextView _consentTitle;
        CheckBox _consent;
        TextView _consentError;

        Button _cancelButton;
        Button _nextButton;
        Button _saveForLaterButton;

        protected override void OnViewModelLoaded()
        {
            // The action bar is set first, and its back, help and title views are looked up before
            // the content layout is set.
            SetActionBar(Resource.Layout.actionbar, ViewModel.Title);
            BackButton = FindViewById<ImageButton>(Resource.Id.imagebutton_back);

            _helpButton = FindViewById<Button>(Resource.Id.button_help);
            _screenTitle = FindViewById<RelativeLayout>(Resource.Id.screen_title);
            _actionTitle = FindViewById<TextView>(Resource.Id.text_action_title);

            // Every lookup after this point needs the screen layout inflated here; FindViewById
            // would return null for them if it ran earlier.
            SetContentView(Resource.Layout.change_of_name_certificate_document_screen);

            _dropdownView = FindViewById<DropDownView>(Resource.Id.dropDown_lookingup);
            _stateTitle = FindViewById<TextView>(Resource.Id.text_state_header);
            _state = FindViewById<Spinner>(Resource.Id.spinner_state);
            _stateError = FindViewById<TextView>(Resource.Id.text_state_error);
            _stateInformationContainer = FindViewById<View>(Resource.Id.text_state_help_container);
            _stateInformation = FindViewById<Views.TextViewHTML>(Resource.Id.group_text);
            _infoIcon = FindViewById<ImageView>(Resource.Id.infoIcon);
            _inputFormContainer = FindViewById<View>(Resource.Id.inputFormContainer);

            _currentGivenNameTitle = FindViewById<TextView>(Resource.Id.text_currentGivenName_header);
            _currentGivenName = FindViewById<EditText>(Resource.Id.input_currentGivenName);
            _currentGivenNameError = FindViewById<TextView>(Resource.Id.text_currentGivenName_error);

            _currentFamilyNameTitle = FindViewById<TextView>(Resource.Id.text_currentFamilyName_header);
            _currentFamilyName = FindViewById<EditText>(Resource.Id.input_currentFamilyName);
            _currentFamilyNameError = FindViewById<TextView>(Resource.Id.text_currentFamilyName_error);

            _previousGivenNameTitle = FindViewById<TextView>(Resource.Id.text_previousGivenName_header);
            _previousGivenName = FindViewById<EditText>(Resource.Id.input_previousGivenName);
            _previousGivenNameError = FindViewById<TextView>(Resource.Id.text_previousGivenName_error);

            _previousFamilyNameTitle = FindViewById<TextView>(Resource.Id.text_previousFamilyName_header);
            _previousFamilyName = FindViewById<EditText>(Resource.Id.input_previousFamilyName);
            _previousFamilyNameError = FindViewById<TextView>(Resource.Id.text_previousFamilyName_error);


            _dateOfBirthTitle = FindViewById<TextView>(Resource.Id.text_dob_header);
            _dateOfBirth = FindViewById<EditText>(Resource.Id.input_dob);
            _dateOfBirthError = FindViewById<TextView>(Resource.Id.text_dob_error);

            // A tap and gaining focus both open the date picker, seeded with the current
            // date-of-birth control. Moving into the field without tapping still opens it, and
            // losing focus does nothing.
            _dobClick = (sender, args) => ShowDatePicker(ViewModel.DateOfBirth);
            _dobFocusChange = (sender, args) => { if (args.HasFocus) ShowDatePicker(ViewModel.DateOfBirth); };

            _registrationNumberTitle = FindViewById<TextView>(Resource.Id.text_registrationnumber_header);
            _registrationNumber = FindViewById<EditText>(Resource.Id.input_registrationNumber);
            _registrationNumberError = FindViewById<TextView>(Resource.Id.text_registrationnumber_error);


            _consentTitle = FindViewById<TextView>(Resource.Id.text_consent_header);
            _consent = FindViewById<CheckBox>(Resource.Id.imagebutton_consent);
            _consentError = FindViewById<TextView>(Resource.Id.text_consent_error);

            _cancelButton = FindViewById<Button>(Resource.Id.button_cancel);
            _nextButton = FindViewById<Button>(Resource.Id.button_next);
            _saveForLaterButton = FindViewById<Button>(Resource.Id.button_saveForLater);
        }

        protected override void AttachBindings()
        {
            base.AttachBindings();

            Bind(ViewModel.Help, _helpButton);
            Bind(ViewModel.TitleHeader, _actionTitle, _screenTitle);
            Bind(ViewModel.State, _state, _stateError, _stateTitle);
            Bind(ViewModel.StateInformationAlert, _stateInformation);
            // The alert control is bound twice: once to its text view, and once to the info icon
            // together with that same text view.
            Bind(ViewModel.StateInformationAlert, _infoIcon, _stateInformation);

            // BindVisibility acts only when Visible changes, so the next line applies the current
            // value at once. Gone rather than Invisible means the hidden box takes no space.
            BindVisibility(ViewModel.StateInformationAlert, _stateInformationContainer);
            _stateInformationContainer.Visibility = (ViewModel.StateInformationAlert.Visible ? ViewStates.Visible : ViewStates.Gone);

            // The input form follows the same pattern inline. The change is posted through
            // RunOnUiThread so the view is updated on the UI thread whichever thread raises it,
            // and the line after the binding applies the initial state.
            AddBinding(new Binding<bool, bool>(ViewModel.ShowInputForm, () => ViewModel.ShowInputForm.Visible).WhenSourceChanges(() =>
            {
                RunOnUiThread(() =>
                {
                    _inputFormContainer.Visibility = (ViewModel.ShowInputForm.Visible ? ViewStates.Visible : ViewStates.Gone);
                });
            }));
            _inputFormContainer.Visibility = (ViewModel.ShowInputForm.Visible ? ViewStates.Visible : ViewStates.Gone);

            Bind(ViewModel.GivenName, _currentGivenName, _currentGivenNameError, _currentGivenNameTitle);
            Bind(ViewModel.FamilyName, _currentFamilyName, _currentFamilyNameError, _currentFamilyNameTitle);

            Bind(ViewModel.PreviousGivenName, _previousGivenName, _previousGivenNameError, _previousGivenNameTitle);
            Bind(ViewModel.PreviousFamilyName, _previousFamilyName, _previousFamilyNameError, _previousFamilyNameTitle);

            // These handlers are added here and removed in OnBindingsDetached. Attaching again
            // without that removal would add a second copy of each handler and open the picker
            // twice per tap.
            _dateOfBirth.Click += _dobClick;
            _dateOfBirth.FocusChange += _dobFocusChange;

            Bind(ViewModel.DateOfBirth, _dateOfBirth, _dateOfBirthError, _dateOfBirthTitle, false);

            Bind(ViewModel.RegistrationNumber, _registrationNumber, _registrationNumberError, _registrationNumberTitle);

            Bind(ViewModel.ConsentProvided, _consent, _consentError, _consentTitle);

            Bind(ViewModel.Cancel, _cancelButton);
            Bind(ViewModel.Submit, _nextButton);
            Bind(ViewModel.SaveForLater, _saveForLaterButton);
            Bind(ViewModel.Back, BackButton);

            // Runs last, once every control is bound; the dropdown takes the view model's summary
            // text.
            _dropdownView.Init(ViewModel.SummaryText);
        }

        /// <summary>
        /// Registers a binding through AddBinding that shows the view when the label control's
        /// Visible is true and hides it with Gone otherwise, always applying the change on the UI
        /// thread.
        /// </summary>
        void BindVisibility(LabelControl labelViewModel, View view)
        {
            AddBinding(new Binding<bool, bool>(labelViewModel, () => labelViewModel.Visible).WhenSourceChanges(() =>
            {
                RunOnUiThread(() =>
                {
                    view.Visibility = (labelViewModel.Visible ? ViewStates.Visible : ViewStates.Gone);
                });
            }));
        }

        /// <summary>
        /// The flag is inverted so that the three buttons come back as soon as the keyboard closes.
        /// </summary>
        protected override void OnKeyboardVisibilityChanged(object sender, SoftwareKeyboardEventArgs args)
        {
            // hide the next, cancel and save for later buttons while the keyboard is showing
            ToggleViewVisibility(_nextButton, !args.IsVisible);
            ToggleViewVisibility(_cancelButton, !args.IsVisible);
            ToggleViewVisibility(_saveForLaterButton, !args.IsVisible);
        }

        /// <summary>
        /// Undoes the two date-of-birth subscriptions from AttachBindings after the base detaches
        /// its bindings, using the stored delegates.
        /// </summary>
        protected override void OnBindingsDetached()
        {
            base.OnBindingsDetached();

            _dateOfBirth.Click -= _dobClick;
            _dateOfBirth.FocusChange -= _dobFocusChange;
        }

        /// <summary>
        /// Lets the base set the page error first, then slides the summary dropdown up only when
        /// the error view ended up visible; otherwise the dropdown is left where it is.
        /// </summary>
        protected override void UpdatePageError()
        {
            base.UpdatePageError();

            if (PageErrorView.Visibility == ViewStates.Visible)
            {
                _dropdownView.SlideUp();
            }
        }
    }
}
