/*
 * Drives a marriage-certificate details step for any view model derived from
 * MarriageCertificateDocumentViewModel: a summary drop-down, registration state, the names of two
 * listed people, a name selector, registration number and date, date of event, consent and the
 * step's buttons. OnViewModelLoaded inflates the layout, caches each view and builds the event
 * handlers as delegates held in fields. AttachBindings subscribes those handlers and binds each
 * control to its view-model property, and OnBindingsDetached unsubscribes the same delegate
 * instances. Date fields open a date picker on tap or on gaining focus, and the keyboard's Next
 * action on the second family name jumps into the name selector.
 */
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using GalaSoft.MvvmLight.Helpers;
using pribeRel.Droid.Events.Keyboard;
using pribeRel.Droid.Views.DropDownView;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Controls;
using pribeRel.Presentation.Contract.Steps.Linking.Document;
using System;

namespace pribeRel.Droid.Steps.Marriage
{
  public class MarriageCertificateDetailsActivity<TViewModel> : StepActivity<TViewModel>
    where TViewModel : MarriageCertificateDocumentViewModel
  {
    private DropDownView _dropdownView;
    private RelativeLayout _screenTitle;
    private TextView _actionTitle;
    protected Button _helpButton;

    private TextView _stateTitle;
    private Spinner _state;
    private TextView _stateError;

    private View _informationContainer;
    private pribeRel.Droid.Views.TextViewHTML _information;
    private ImageView _infoIcon;

    private View _inputFormContainer;

    private TextView _firstPersonListed;
    private TextView _givenNameTitle;
    private EditText _givenName;
    private TextView _givenNameError;

    private TextView _familyNameTitle;
    private EditText _familyName;
    private TextView _familyNameError;

    private TextView _secondPersonListed;
    private TextView _givenNameTitle2;
    private EditText _givenName2;
    private TextView _givenNameError2;

    private TextView _familyNameTitle2;
    private EditText _familyName2;
    private TextView _familyNameError2;

    private TextView _nameSelectorTitle;
    private Spinner _nameSelector;
    /// <summary>
    /// Handlers are kept in fields rather than written inline so OnBindingsDetached can remove
    /// exactly the delegate instances that AttachBindings added; a fresh lambda would not match and
    /// would stay attached.
    /// </summary>
    private EventHandler<View.TouchEventArgs> _nameSelectorTouch;
    private TextView _nameSelectorError;

    private TextView _registrationNumberTitle;
    private EditText _registrationNumber;
    private TextView _registrationNumberError;

    private TextView _registrationDateTitle;
    private EditText _registrationDate;
    private TextView _registrationDateError;
    private EventHandler _registrationDateClick;
    private EventHandler<View.FocusChangeEventArgs> _registrationDateFocusChange;

    private TextView _dateOfEventTitle;
    private EditText _dateOfEvent;
    private TextView _dateOfEventError;
    private EventHandler _dateOfEventClick;
    private EventHandler<View.FocusChangeEventArgs> _dateOfEventFocusChange;

    //Consent
    private TextView _consentTitle;
    private CheckBox _consent;
    private TextView _consentError;

    protected Button _nextButton;
    protected Button _cancelButton;
    protected Button _saveForLaterButton;

    protected override void OnViewModelLoaded()
    {
      SetActionBar(Resource.Layout.action_bar_center_layout, ViewModel.Title);
      BackButton = FindViewById<ImageButton>(Resource.Id.ibBack);
      _helpButton = FindViewById<Button>(Resource.Id.btnHelp);
      _screenTitle = FindViewById<RelativeLayout>(Resource.Id.rlTitle);
      _actionTitle = FindViewById<TextView>(Resource.Id.tvSmallTitle);
      SetContentView(Resource.Layout.marriage_document_activity);

      //Title Dropdown
      _dropdownView = FindViewById<DropDownView>(Resource.Id.ddvSummaryDropDown);
      // The summary drop-down is filled once from SummaryText when the view model loads.
      _dropdownView.Init(ViewModel.SummaryText);

      _state = FindViewById<Spinner>(Resource.Id.drpState);
      _stateTitle = FindViewById<TextView>(Resource.Id.tvStateTitle);
      _stateError = FindViewById<TextView>(Resource.Id.tvStateError);

      _informationContainer = FindViewById<View>(Resource.Id.llInformationContainer);
      _information = FindViewById<pribeRel.Droid.Views.TextViewHTML>(Resource.Id.tvHTMLInformation);
      _infoIcon = FindViewById<ImageView>(Resource.Id.imgInformationIcon);

      _inputFormContainer = FindViewById<View>(Resource.Id.llInputFormContainer);

      _firstPersonListed = FindViewById<TextView>(Resource.Id.tvFirstPerson);
      _givenName = FindViewById<EditText>(Resource.Id.txtGivenName);
      _givenNameTitle = FindViewById<TextView>(Resource.Id.tvGivenNameTitle);
      _givenNameError = FindViewById<TextView>(Resource.Id.tvGivenNameError);
      _familyName = FindViewById<EditText>(Resource.Id.txtFamilyName);
      _familyNameTitle = FindViewById<TextView>(Resource.Id.tvFamilyNameTitle);
      _familyNameError = FindViewById<TextView>(Resource.Id.tvFamilyNameError);

      _secondPersonListed = FindViewById<TextView>(Resource.Id.tvSecondPerson);
      _givenName2 = FindViewById<EditText>(Resource.Id.txtGivenName2);
      _givenNameTitle2 = FindViewById<TextView>(Resource.Id.tvGivenNameTitle2);
      _givenNameError2 = FindViewById<TextView>(Resource.Id.tvGivenNameError2);
      _familyName2 = FindViewById<EditText>(Resource.Id.txtFamilyName2);
      _familyNameTitle2 = FindViewById<TextView>(Resource.Id.tvFamilyNameTitle2);
      _familyNameError2 = FindViewById<TextView>(Resource.Id.tvFamilyNameError2);

      _nameSelector = FindViewById<Spinner>(Resource.Id.rbgNameSelector);
      _nameSelectorTitle = FindViewById<TextView>(Resource.Id.rbgNameSelectorTitle);
      _nameSelectorError = FindViewById<TextView>(Resource.Id.tvNameSelectorError);
      _nameSelectorTouch = (sender, args) =>
      {
        HideKeyboard(sender as View);
        // Leaving Handled false lets the spinner still process the touch and open its list after
        // the keyboard has been hidden.
        args.Handled = false;
      };

      _registrationNumber = FindViewById<EditText>(Resource.Id.txtRegistrationNumber);
      _registrationNumberTitle = FindViewById<TextView>(Resource.Id.tvRegistrationNumberTitle);
      _registrationNumberError = FindViewById<TextView>(Resource.Id.tvRegistrationNumberError);

      _registrationDate = FindViewById<EditText>(Resource.Id.etRegistrationDate);
      _registrationDateTitle = FindViewById<TextView>(Resource.Id.tvRegistrationDateTitle);
      _registrationDateError = FindViewById<TextView>(Resource.Id.tvRegistrationDateError);
      _registrationDateClick = (sender, args) =>
      {
        ShowDatePicker(ViewModel.RegistrationDate);
      };
      _registrationDateFocusChange = (sender, args) =>
      {
        // Only gaining focus opens the picker; without the HasFocus check, moving focus away from
        // the field would open it as well.
        if (args.HasFocus)
          ShowDatePicker(ViewModel.RegistrationDate);
      };

      _dateOfEvent = FindViewById<EditText>(Resource.Id.etDateOfEvent);
      _dateOfEventTitle = FindViewById<TextView>(Resource.Id.tvDateOfEventTitle);
      _dateOfEventError = FindViewById<TextView>(Resource.Id.tvDateOfEventError);
      _dateOfEventClick = (sender, args) =>
      {
        ShowDatePicker(ViewModel.DateOfEvent);
      };
      _dateOfEventFocusChange = (sender, args) =>
      {
        // Same focus rule as the registration date, for the date of event.
        if (args.HasFocus)
          ShowDatePicker(ViewModel.DateOfEvent);
      };

      _consent = FindViewById<CheckBox>(Resource.Id.RelationshipRecordCertificateConsent);
      _consentTitle = FindViewById<TextView>(Resource.Id.tvConsentTitle);
      _consentError = FindViewById<TextView>(Resource.Id.tvConsentError);

      _nextButton = FindViewById<Button>(Resource.Id.btnNextSave);
      _cancelButton = FindViewById<Button>(Resource.Id.btnCancel);
      _saveForLaterButton = FindViewById<Button>(Resource.Id.btnSaveForLater);
    }

    /// <summary>
    /// Handles the keyboard action from the second family-name field. For Next it hides the
    /// keyboard, drops focus from the field and moves straight into the name selector, opening its
    /// list with PerformClick; marking the event handled stops Android's own move to the next
    /// focusable view. Any other action is left unhandled so normal processing continues.
    /// </summary>
    private void OnFamilyName2Action(object sender, TextView.EditorActionEventArgs e)
    {
      if (e.ActionId == ImeAction.Next)
      {
        var e1 = sender as EditText;
        HideKeyboard(e1);
        e1.ClearFocus();
        _nameSelector.RequestFocus();
        _nameSelector.PerformClick();
        e.Handled = true;
      }
      else
        e.Handled = false;
    }

    /// <summary>
    /// The input method service comes back as a Java object, so JavaCast is needed to reach
    /// InputMethodManager, which then hides the soft keyboard for the window that holds the given
    /// view.
    /// </summary>
    private void HideKeyboard(View view)
    {
      view.Context.GetSystemService(global::Android.Content.Context.InputMethodService)
        .JavaCast<Android.Views.InputMethods.InputMethodManager>()
        .HideSoftInputFromWindow(view.WindowToken, Android.Views.InputMethods.HideSoftInputFlags.None);
    }

    protected override void AttachBindings()
    {
      base.AttachBindings();

      // The picker opens both on tap and on focus, so it appears whether the field is touched
      // directly or reached by moving focus.
      _registrationDate.Click += _registrationDateClick;
      _registrationDate.FocusChange += _registrationDateFocusChange;
      Bind(ViewModel.RegistrationDate, _registrationDate, _registrationDateError, _registrationDateTitle, false);

      Bind(ViewModel.RegistrationState, _state, _stateError, _stateTitle);

      //Header
      Bind(ViewModel.ScreenBarTitle, _actionTitle, _screenTitle);

      _familyName2.EditorAction += OnFamilyName2Action;

      _nameSelector.Touch += _nameSelectorTouch;
      Bind(ViewModel.GivenName, _givenName, _givenNameError, _givenNameTitle, true);
      Bind(ViewModel.FamilyName, _familyName, _familyNameError, _familyNameTitle, true);

      Bind(ViewModel.GivenName2, _givenName2, _givenNameError2, _givenNameTitle2, true);
      Bind(ViewModel.FamilyName2, _familyName2, _familyNameError2, _familyNameTitle2, true);
      Bind(ViewModel.NameSelector, _nameSelector, _nameSelectorError, _nameSelectorTitle);

      Bind(ViewModel.RegistrationNumber, _registrationNumber, _registrationNumberError, _registrationNumberTitle, true);

      _dateOfEvent.Click += _dateOfEventClick;
      _dateOfEvent.FocusChange += _dateOfEventFocusChange;
      Bind(ViewModel.DateOfEvent, _dateOfEvent, _dateOfEventError, _dateOfEventTitle, false);

      Bind(ViewModel.ConsentProvided, _consent, _consentError, _consentTitle);

      //Information
      Bind(ViewModel.Information, _infoIcon, _information);
      Bind(ViewModel.FirstPersonListHeader, _firstPersonListed);
      Bind(ViewModel.SecondPersonListHeader, _secondPersonListed);
      BindVisibility(ViewModel.Information, _informationContainer);

      // Shows or collapses the whole input form when ShowInputForm.Visible changes; Gone takes the
      // form out of the layout rather than only hiding it. The update goes through RunOnUiThread
      // because Android views may only be changed on the UI thread.
      AddBinding(new Binding<bool, bool>(ViewModel.ShowInputForm, () => ViewModel.ShowInputForm.Visible)
        .WhenSourceChanges(() => RunOnUiThread(() => _inputFormContainer.Visibility = ViewModel.ShowInputForm.Visible ? ViewStates.Visible : ViewStates.Gone)));

      // Applies the information container's current visibility once, directly, rather than waiting
      // for a change notification from the binding set up in BindVisibility.
      _informationContainer.Visibility = ViewModel.Information.Visible ? ViewStates.Visible : ViewStates.Gone;
    }

    /// <summary>
    /// Maps a label control's Visible flag onto a view: true gives Visible, false gives Gone, with
    /// each change applied on the UI thread.
    /// </summary>
    private void BindVisibility(LabelControl labelViewModel, View view)
    {
      AddBinding(new Binding<bool, bool>(labelViewModel, () => labelViewModel.Visible)
        .WhenSourceChanges(() => RunOnUiThread(() => view.Visibility = labelViewModel.Visible ? ViewStates.Visible : ViewStates.Gone)));
    }

    /// <summary>
    /// Each of the three bottom buttons gets the opposite of the keyboard state: when the keyboard
    /// opens (IsVisible true) they are passed false, and when it closes they are passed true.
    /// </summary>
    protected override void OnKeyboardVisibilityChanged(object sender, SoftwareKeyboardEventArgs args)
    {
      ToggleViewVisibility(_nextButton, !args.IsVisible);
      ToggleViewVisibility(_cancelButton, !args.IsVisible);
      ToggleViewVisibility(_saveForLaterButton, !args.IsVisible);
    }

    /// <summary>
    /// Removes each of the six handlers added in AttachBindings using the same stored delegates, so
    /// a later AttachBindings does not stack a second copy and the views keep no handler pointing
    /// back at this activity after detaching.
    /// </summary>
    protected override void OnBindingsDetached()
    {
      base.OnBindingsDetached();

      _familyName2.EditorAction -= OnFamilyName2Action;
      _nameSelector.Touch -= _nameSelectorTouch;

      _registrationDate.Click -= _registrationDateClick;
      _registrationDate.FocusChange -= _registrationDateFocusChange;
      _dateOfEvent.Click -= _dateOfEventClick;
      _dateOfEvent.FocusChange -= _dateOfEventFocusChange;
    }

    /// <summary>
    /// Runs after base.UpdatePageError so the check reads the error view's visibility as that call
    /// leaves it; the summary drop-down is slid up only when the page error is showing.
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
