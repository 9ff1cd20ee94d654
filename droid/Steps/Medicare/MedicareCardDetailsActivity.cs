/*
 * Shared Medicare card details screen for two view-model variants. OnViewModelLoaded inflates the
 * layout, stores every control in a field and builds the event handlers. AttachBindings then
 * subscribes those handlers and binds each view-model input to its controls, and
 * OnBindingsDetached removes the same handlers. AttachBindings reads fields set in
 * OnViewModelLoaded, so that method has to run first. Derived activities call base and then hide
 * or bind the protected buttons.
 */
using System;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using String = System.String;
using GalaSoft.MvvmLight.Helpers;
using pribeRel.Droid.Events.Keyboard;
using pribeRel.Droid.Views;
using   pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Inputs;
using pribeRel.Presentation.Contract.Steps.Medicare;
using pribeRel.Services.Date;

namespace pribeRel.Droid.Steps.Medicare
{
	/// <summary>
	/// The constraint lets AttachBindings reach the card number, name lines, IRN, card type,
	/// expiry, consent and date of birth members on ViewModel.
	/// </summary>
	public class MedicareCardDetailsActivity<TViewModel> : StepActivity<TViewModel> where TViewModel : MedicareDocumentViewModel
	{
		private TextView _actionTitle;
		private RelativeLayout _screenTitle;
		private TextView _mandatoryIndicatorLabel;

		private Spinner _colour;
		private EditText _expiryDate;
		private EditText _dateOfBirth;
		private CheckBox _consent;

		private TextView _colourTitle;
		private TextView _expiryDateTitle;
		private TextView _consentTitle;
		private TextView _dateOfBirthTitle;

		private TextView _colourError;
		private TextView _expiryDateError;
		private TextView _consentError;
		private TextView _dateOfBirthError;

		private DirectionalTextView _cardNumberView;
		private DirectionalSpinnerView _irnView;
		private DirectionalTextViewWithButton _name1ViewWithButton;
		private DirectionalTextViewWithButton _name2ViewWithButton;
		private DirectionalTextViewWithButton _name3ViewWithButton;
		private DirectionalTextViewWithButton _name4ViewWithButton;

		/// <summary>
		/// Each name action button is the input_image child inside its name row, not a separate
		/// view in the screen layout.
		/// </summary>
		private ImageButton _name1Button;
		private ImageButton _name2Button;
		private ImageButton _name3Button;
		private ImageButton _name4Button;

		/// <summary>
		/// Protected so derived screens can hide these buttons or bind their own commands to them.
		/// </summary>
		protected Button RescanButton;
		protected Button NextButton;
		protected Button HelpButton;
		protected Button CancelButton;
		protected View ButtonHorizontalGapView;

		private TextViewHTML _banner;
		private View _bannerContainer;
        private ImageView _informationIcon;

		/// <summary>
		/// Handlers are kept in fields so OnBindingsDetached can remove the same delegate instances
		/// that AttachBindings added; a new lambda would not unsubscribe anything.
		/// </summary>
		private EventHandler _expiryDateClick;
		private EventHandler<View.FocusChangeEventArgs> _expiryDateFocusChange;

		private EventHandler<View.TouchEventArgs> _irnTouch;
		private EventHandler<View.TouchEventArgs> _colourTouch;

		private EventHandler _dobClick;
		private EventHandler<View.FocusChangeEventArgs> _dobFocusChange;

		protected override void OnViewModelLoaded()
		{
			SetActionBar(Resource.Layout.ActionTable_Work_Row, ViewModel.Title);
			_actionTitle = FindViewById<TextView>(Resource.Id.action_title);
			_screenTitle = FindViewById<RelativeLayout>(Resource.Id.screenText);
			// Every lookup after this call searches the card details layout set here.
			SetContentView(Resource.Layout.Medicare_Document_Details);
			BackButton = FindViewById<ImageButton>(Resource.Id.back_button);
			HelpButton = FindViewById<Button>(Resource.Id.help_button);
			NextButton = FindViewById<Button>(Resource.Id.next_button);
			RescanButton = FindViewById<Button>(Resource.Id.rescan_button);
            CancelButton = FindViewById<Button>(Resource.Id.cancel_button);
            ButtonHorizontalGapView = FindViewById<View>(Resource.Id.button_horizontal_gap);
			_mandatoryIndicatorLabel = FindViewById<TextView>(Resource.Id.mandatory_indicator);
			_colour = FindViewById<Spinner>(Resource.Id.colour);
			_expiryDate = FindViewById<EditText>(Resource.Id.expiry_date);
			_dateOfBirth = FindViewById<EditText>(Resource.Id.date_of_birth);
			_consent = FindViewById<CheckBox>(Resource.Id.consent);
			_colourTitle = FindViewById<TextView>(Resource.Id.colour_title);
			_expiryDateTitle = FindViewById<TextView>(Resource.Id.expiry_date_title);
			_consentTitle = FindViewById<TextView>(Resource.Id.consent_title);
			_dateOfBirthTitle = FindViewById<TextView>(Resource.Id.date_of_birth_title);
			_expiryDateError = FindViewById<TextView>(Resource.Id.expiry_date_error);
			_dateOfBirthError = FindViewById<TextView>(Resource.Id.date_of_birth_error);
			_colourError = FindViewById<TextView>(Resource.Id.colour_error);
			_consentError = FindViewById<TextView>(Resource.Id.consent_error);
			_cardNumberView = FindViewById<DirectionalTextView>(Resource.Id.number);
			_irnView = FindViewById<DirectionalSpinnerView>(Resource.Id.irn);
			_name1ViewWithButton = FindViewById<DirectionalTextViewWithButton>(Resource.Id.name1);
			_name2ViewWithButton = FindViewById<DirectionalTextViewWithButton>(Resource.Id.name2);
			_name3ViewWithButton = FindViewById<DirectionalTextViewWithButton>(Resource.Id.name3);
			_name4ViewWithButton = FindViewById<DirectionalTextViewWithButton>(Resource.Id.name4);
			_name1Button = _name1ViewWithButton.FindViewById<ImageButton>(Resource.Id.input_image);
			_name2Button = _name2ViewWithButton.FindViewById<ImageButton>(Resource.Id.input_image);
			_name3Button = _name3ViewWithButton.FindViewById<ImageButton>(Resource.Id.input_image);
			_name4Button = _name4ViewWithButton.FindViewById<ImageButton>(Resource.Id.input_image);

			// The first name line shows a photo icon and lines two to four show a close icon; what
			// a tap does comes from the bound ActionButton commands.
			_name1Button.SetImageResource(Resource.Drawable.photo_button);
			_name2Button.SetImageResource(Resource.Drawable.close_button);
			_name3Button.SetImageResource(Resource.Drawable.close_button);
			_name4Button.SetImageResource(Resource.Drawable.close_button);
			_banner = FindViewById<TextViewHTML>(Resource.Id.banner);
			_bannerContainer = FindViewById<LinearLayout>(Resource.Id.banner_container);
            _informationIcon = FindViewById<ImageView>(Resource.Id.information_icon);

			// Closes the keyboard when the IRN spinner is touched; Handled stays false so the
			// spinner still gets the touch and opens.
			_irnTouch = (sender, args) =>
			{
				HideKeyboard((View) sender);
				args.Handled = false;
			};

			_colourTouch = (sender, args) =>
			{
				HideKeyboard((Spinner) sender);
				args.Handled = false;
			};

			// Click covers taps while the field already has focus, and the focus handler covers
			// focus that arrives from a first tap or keyboard navigation, so the picker opens
			// either way.
			_expiryDateClick = (sender, args) =>
			{
				ShowExpiryDatePicker();
			};

			_expiryDateFocusChange = (sender, args) =>
			{
				if (args.HasFocus)
				{
					ShowExpiryDatePicker();
				}
			};

			_dobClick = (sender, args) =>
			{
				ShowDatePicker(ViewModel.DateOfBirth);
			};

			_dobFocusChange = (sender, args) =>
			{
				if (args.HasFocus)
					ShowDatePicker(ViewModel.DateOfBirth);
			};
		}

		/// <summary>
		/// Uses the expiry input's own date format and allows dates 30 years either side of server
		/// UTC now; with now in year N, the range runs from year N-30 to year N+30.
		/// </summary>
		private void ShowExpiryDatePicker()
		{
			var expiryInput = ViewModel.Expiry;
			ShowDatePicker(ViewModel.Expiry, expiryInput.DateFormat.GetFormat(), ServerDateTime.UtcNow.AddYears(-30), ServerDateTime.UtcNow.AddYears(30));
		}

		void OnNameEditorAction(object sender, TextView.EditorActionEventArgs e)
		{
			// handle the keyboard's next button
			if (e.ActionId == ImeAction.Next && sender == GetLastVisibleNameField())
			{
				var editText = sender as EditText;
				HideKeyboard(editText);
				editText.ClearFocus();
				// move focus to next KF
				_irnView.InputSpinner.RequestFocus();
				_irnView.InputSpinner.PerformClick();
				// Marking the action handled keeps the default Next behaviour from moving focus
				// again once the spinner has it.
				e.Handled = true;
				return;
			}

			e.Handled = false;
		}

		private EditText GetLastVisibleNameField()
		{
			if (_name4ViewWithButton.InputTextField.Visibility == ViewStates.Visible)
				return _name4ViewWithButton.InputTextField;

			if (_name3ViewWithButton.InputTextField.Visibility == ViewStates.Visible)
				return _name3ViewWithButton.InputTextField;

			if (_name2ViewWithButton.InputTextField.Visibility == ViewStates.Visible)
				return _name2ViewWithButton.InputTextField;

			return _name1ViewWithButton.InputTextField;
		}

		/// <summary>
		/// Hides the soft keyboard for the window that holds the given view.
		/// </summary>
		private void HideKeyboard(View view)
		{
			((InputMethodManager) view.Context.GetSystemService(Android.Content.Context.InputMethodService)).HideSoftInputFromWindow(view.WindowToken, HideSoftInputFlags.None);
		}

		protected override void AttachBindings()
		{
			// Base bindings are attached first; the subscriptions and Bind calls below rely on
			// fields filled in OnViewModelLoaded.
			base.AttachBindings();
			_dateOfBirth.Click += _dobClick;
			_dateOfBirth.FocusChange += _dobFocusChange;
			_name1ViewWithButton.InputTextField.EditorAction += OnNameEditorAction;
			_name2ViewWithButton.InputTextField.EditorAction += OnNameEditorAction;
			_name3ViewWithButton.InputTextField.EditorAction += OnNameEditorAction;
			_name4ViewWithButton.InputTextField.EditorAction += OnNameEditorAction;
			_expiryDate.Click += _expiryDateClick;
			_expiryDate.FocusChange += _expiryDateFocusChange;
			_irnView.InputSpinner.Touch += _irnTouch;
			_colour.Touch += _colourTouch;

			Bind(ViewModel.ScreenBar, _actionTitle, _screenTitle);
			Bind(ViewModel.PageBanner, _informationIcon, _banner);
			Bind(ViewModel.MandatoryIndicator, _mandatoryIndicatorLabel);
			Bind(ViewModel.CardNumber, _cardNumberView);
			Bind(ViewModel.NameLine1.NameInput, _name1ViewWithButton);
			Bind(ViewModel.NameLine2.NameInput, _name2ViewWithButton);
			Bind(ViewModel.NameLine3.NameInput, _name3ViewWithButton);
			Bind(ViewModel.NameLine4.NameInput, _name4ViewWithButton);
			Bind(ViewModel.NameLine1.ActionButton, _name1Button);
			Bind(ViewModel.NameLine2.ActionButton, _name2Button);
			Bind(ViewModel.NameLine3.ActionButton, _name3Button);
			Bind(ViewModel.NameLine4.ActionButton, _name4Button);
			Bind(ViewModel.Irn, _irnView);
			Bind(ViewModel.CardType, _colour, _colourError, _colourTitle);
			Bind(ViewModel.Expiry, _expiryDate, _expiryDateError, _expiryDateTitle, false);
			Bind(ViewModel.ConsentProvided, _consent, _consentError, _consentTitle);
			Bind(ViewModel.DateOfBirth, _dateOfBirth, _dateOfBirthError, _dateOfBirthTitle, false);

			// Follows PageBanner.Visible and shows or collapses the whole banner container; Gone
			// rather than Invisible means a hidden banner takes no space.
			AddBinding(new Binding<bool, bool>(
				ViewModel.PageBanner, () => ViewModel.PageBanner.Visible,
				null, null,
				BindingMode.Default,
				false,
				false)
				.WhenSourceChanges(() =>
					{
						_bannerContainer.Visibility = ViewModel.PageBanner.Visible ? ViewStates.Visible : ViewStates.Gone;
					}));
		}

		protected override void OnKeyboardVisibilityChanged(object sender, SoftwareKeyboardEventArgs args)
		{
			// Next is asked to show only while the soft keyboard is hidden.
			ToggleViewVisibility(NextButton, !args.IsVisible);
		}

		protected override void OnBindingsDetached()
		{
			// Each handler added in AttachBindings is removed here; removing OnNameEditorAction by
			// method group works because delegates with the same target and method compare equal.
			base.OnBindingsDetached();
			_dateOfBirth.Click -= _dobClick;
			_dateOfBirth.FocusChange -= _dobFocusChange;
			_name1ViewWithButton.InputTextField.EditorAction -= OnNameEditorAction;
			_name2ViewWithButton.InputTextField.EditorAction -= OnNameEditorAction;
			_name3ViewWithButton.InputTextField.EditorAction -= OnNameEditorAction;
			_name4ViewWithButton.InputTextField.EditorAction -= OnNameEditorAction;
			_expiryDate.Click -= _expiryDateClick;
			_expiryDate.FocusChange -= _expiryDateFocusChange;
			_irnView.InputSpinner.Touch -= _irnTouch;
			_colour.Touch -= _colourTouch;
		}

	}
}
