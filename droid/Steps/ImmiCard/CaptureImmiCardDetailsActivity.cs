/*
 * Collects given and family names, date of birth and a consent tick for an ImmiCard step, and
 * displays the card number. OnViewModelLoaded inflates the action bar and layout, fills the view
 * fields and builds the date-of-birth handlers. AttachBindings subscribes those handlers and binds
 * the fields and the back, submit and help commands. OnBindingsDetached unsubscribes the handlers.
 * AttachBindings relies on OnViewModelLoaded having filled the fields first, or its Bind calls
 * would get null views.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using pribeRel.Presentation.Contract.Steps.ImmiCard;
using pribeRel.Droid.Events.Keyboard;
using System;
using pribeRel.Droid.Views;

namespace pribeRel.Droid.Steps.ImmiCard
{
    [Activity(Label = "pribeRel", 
              Theme = "@style/pribeRel.Theme", 
              WindowSoftInputMode = SoftInput.AdjustResize,
            ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class CaptureImmiCardDetailsActivity : StepActivity<ImmiCardManualViewModel>
    {
		RelativeLayout _screenTitle;
		TextView _actionTitle;

		/// <summary>
		/// These are protected so derived activities can reach them. SubmitButton also follows
		/// keyboard visibility.
		/// </summary>
		protected Button HelpButton;
		protected Button SubmitButton;

		DirectionalTextView _immiCardNumber;
		TextView _givenNameTitle;
		EditText _givenNameValue;
		TextView _givenNameError;

		TextView _familyNameTitle;
		EditText _familyNameValue;
		TextView _familyNameError;

		TextView _dateOfBirthTitle;
		EditText _dateOfBirthValue;
		TextView _dateOfBirthError;

		/// <summary>
		/// These are held in fields so OnBindingsDetached can remove the same delegate instances
		/// that AttachBindings added.
		/// </summary>
		EventHandler _dobClick;
		EventHandler<View.FocusChangeEventArgs> _dobFocusChange;

		CheckBox _consent;
		TextView _consentTitle;
		TextView _consentError;

		protected override void OnViewModelLoaded()
		{
			SetActionBar(Resource.Layout.custom_actionbar, ViewModel.Title.Label);
			SetContentView(Resource.Layout.act_captureimmicarddetails);

			BackButton = FindViewById<ImageButton>(Resource.Id.action_bar_back);
			_screenTitle = FindViewById<RelativeLayout>(Resource.Id.toolbar);
			_actionTitle = FindViewById<TextView>(Resource.Id.tv_title);
			HelpButton = FindViewById<Button>(Resource.Id.button_help);
			SubmitButton = FindViewById<Button>(Resource.Id.button_submit);

			// The card number is display-only here and is bound without title or error views.
			_immiCardNumber = FindViewById<DirectionalTextView>(Resource.Id.immicard_number);

			_givenNameTitle = FindViewById<TextView>(Resource.Id.enter_manually_given_name_title);
			_givenNameValue = FindViewById<EditText>(Resource.Id.enter_manually_given_name_value);
			_givenNameError = FindViewById<TextView>(Resource.Id.enter_manually_given_name_error);

			_familyNameTitle = FindViewById<TextView>(Resource.Id.enter_manually_family_name_title);
			_familyNameValue = FindViewById<EditText>(Resource.Id.enter_manually_family_name_value);
			_familyNameError = FindViewById<TextView>(Resource.Id.enter_manually_family_name_error);

			_dateOfBirthTitle = FindViewById<TextView>(Resource.Id.enter_manually_date_of_birth_title);
			_dateOfBirthValue = FindViewById<EditText>(Resource.Id.enter_manually_date_of_birth_value);
			_dateOfBirthError = FindViewById<TextView>(Resource.Id.enter_manually_date_of_birth_error);

			_dobClick = (sender, args) => ShowDatePicker(ViewModel.DateOfBirth);
			_dobFocusChange = (sender, args) =>
			{
				// The picker opens on focus gain only, which covers a tap that focuses the field
				// without raising Click; focus loss is ignored.
				if (args.HasFocus) ShowDatePicker(ViewModel.DateOfBirth);
			};

			_consent = FindViewById<CheckBox>(Resource.Id.enter_manually_confirmation);
			_consentTitle = FindViewById<TextView>(Resource.Id.enter_manually_confirmation_title);
			_consentError = FindViewById<TextView>(Resource.Id.enter_manually_confirmation_error);
		}

		protected override void AttachBindings()
		{
			base.AttachBindings();

			_dateOfBirthValue.Click += _dobClick;
			_dateOfBirthValue.FocusChange += _dobFocusChange;

			Bind(ViewModel.ImmiCardNumber, _immiCardNumber);

			Bind(ViewModel.GivenName, _givenNameValue, _givenNameError, _givenNameTitle, true);
			Bind(ViewModel.FamilyName, _familyNameValue, _familyNameError, _familyNameTitle, true);
			// Date of birth passes false as the last argument, while the typed names pass true.
			Bind(ViewModel.DateOfBirth, _dateOfBirthValue, _dateOfBirthError, _dateOfBirthTitle, false);

			Bind(ViewModel.ConsentProvided, _consent, _consentError, _consentTitle);

			Bind(ViewModel.Back, BackButton);
			Bind(ViewModel.Submit, SubmitButton, true);
			Bind(ViewModel.Help, HelpButton);

			Bind(ViewModel.Title, _actionTitle, _screenTitle);
		}

		protected override void OnKeyboardVisibilityChanged(object sender, SoftwareKeyboardEventArgs args)
		{
			// This passes false while the keyboard is up and true once it closes.
			ToggleViewVisibility(SubmitButton, !args.IsVisible);
		}

		protected override void OnBindingsDetached()
		{
			base.OnBindingsDetached();

			// This must mirror the subscriptions in AttachBindings. Otherwise repeated attach
			// cycles would open the picker once for each leftover handler.
			_dateOfBirthValue.Click -= _dobClick;
			_dateOfBirthValue.FocusChange -= _dobFocusChange;
		}
    }
}
