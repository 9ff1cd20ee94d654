/*
 * Shared base for the passport detail forms. OnViewModelLoaded inflates the layout, looks up every
 * field, title, error and button view, and creates the date-of-birth handlers. AttachBindings then
 * attaches those handlers and binds each view-model field to its editor, error label and title.
 * Because AttachBindings reads views found in OnViewModelLoaded, it depends on that method having
 * run first. OnBindingsDetached removes the same handler instances it added. Subclasses choose
 * which buttons to show and what they do.
 */
using System;
using System.Linq.Expressions;
using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using GalaSoft.MvvmLight.Helpers;
using pribeRel.Droid.Views;
using pribeRel.Presentation.Contract.Steps.Passport;

namespace pribeRel.Droid.Steps.Passport
{
    /// <summary>
    /// The constraint lets the manual and OCR view models share the same fields, such as
    /// PassportNumber and DateOfBirth.
    /// </summary>
    public class PassportDetailsActivity<TViewModel> : StepActivity<TViewModel> where TViewModel : PassportDocumentViewModel
    {
        // UI variables
        private TextView _actionTitle;
        private RelativeLayout _screenTitle;

        /// <summary>
        /// Protected so subclasses can hide or bind them. BackButton is assigned below but is not
        /// declared here, so it comes from the base class.
        /// </summary>
        protected Button RescanButton;
        protected Button NextButton;
        protected Button HelpButton;
        protected Button CancelButton;
        protected View ButtonHorizontalGapView;

        private EditText _documentNumber;
        private EditText _givenName;
        private EditText _familyName;
        private EditText _dateOfBirth;
        private SegmentedControl _gender;
        private CheckBox _consent;

        private TextView _documentNumberTitle;
        private TextView _givenNameTitle;
        private TextView _familyNameTitle;
        private TextView _dateOfBirthTitle;
        private TextView _genderTitle;

        private TextView _consentTitle;

        private TextView _documentNumberError;
        private TextView _givenNameError;
        private TextView _familyNameError;
        private TextView _dateOfBirthError;
        private TextView _genderError;
        private TextView _consentError;
        
        // Listeners
        private EventHandler _dobClick;
        /// <summary>
        /// Kept in fields so OnBindingsDetached can remove exactly these delegates. A new lambda
        /// there would not unsubscribe anything.
        /// </summary>
        private EventHandler<View.FocusChangeEventArgs> _dobFocusChange;

        private TextViewHTML _banner;
        private View _bannerContainer;
        private ImageView _informationIcon;

        protected override void OnViewModelLoaded()
        {
            // The next two lookups run before SetContentView, so they can only find views already
            // in the window, such as the action bar set here.
            SetActionBar(Resource.Layout.action_bar_with_title, ViewModel.Title);
            _actionTitle = FindViewById<TextView>(Resource.Id.action_title);
            _screenTitle = FindViewById<RelativeLayout>(Resource.Id.screenBarTitle);
            
            this.SetContentView(Resource.Layout.fragment_passport_details);

            BackButton = FindViewById<ImageButton>(Resource.Id.back_button);
            HelpButton = FindViewById<Button>(Resource.Id.help_button);
            NextButton = FindViewById<Button>(Resource.Id.next_button);
            RescanButton = FindViewById<Button>(Resource.Id.rescan_button);
            CancelButton = FindViewById<Button>(Resource.Id.cancel_button);
            ButtonHorizontalGapView = FindViewById<View>(Resource.Id.buttonHorizontalGap);
                
            _documentNumber = FindViewById<EditText>(Resource.Id.documentNumber);
            _givenName = FindViewById<EditText>(Resource.Id.givenName);
            _familyName = FindViewById<EditText>(Resource.Id.familyName);
            _dateOfBirth = FindViewById<EditText>(Resource.Id.dateOfBirth);
            _gender = FindViewById<SegmentedControl>(Resource.Id.gender);
            _consent = FindViewById<CheckBox>(Resource.Id.consent);
            
            _documentNumberTitle = FindViewById<TextView>(Resource.Id.documentNumberTitle);
            _givenNameTitle = FindViewById<TextView>(Resource.Id.givenNameTitle);
            _familyNameTitle = FindViewById<TextView>(Resource.Id.familyNameTitle);
            _dateOfBirthTitle = FindViewById<TextView>(Resource.Id.dateOfBirthTitle);
            _genderTitle = FindViewById<TextView>(Resource.Id.genderTitle);
            _consentTitle = FindViewById<TextView>(Resource.Id.consentTitle);

            _documentNumberError = FindViewById<TextView>(Resource.Id.documentNumberError);
            _givenNameError = FindViewById<TextView>(Resource.Id.givenNameError);
            _familyNameError = FindViewById<TextView>(Resource.Id.familyNameError);
            _dateOfBirthError = FindViewById<TextView>(Resource.Id.dateOfBirthError);
            _genderError = FindViewById<TextView>(Resource.Id.genderError);
            _consentError = FindViewById<TextView>(Resource.Id.consentError);

            _banner = FindViewById<TextViewHTML>(Resource.Id.banner);
            // Looked up as a LinearLayout but stored as View, since only its Visibility is
            // changed.
            _bannerContainer = FindViewById<LinearLayout>(Resource.Id.bannerContainer);
            _informationIcon = FindViewById<ImageView>(Resource.Id.information);

            // Both handlers open the picker seeded with the current DateOfBirth field. A tap and a
            // gain of focus can each open it.
            _dobClick = (sender, args) =>
            {
                ShowDatePicker(ViewModel.DateOfBirth);
            };

            _dobFocusChange = (sender, args) =>
            {
                // Reacts only to gaining focus, not to losing it.
                if (args.HasFocus)
                {
                    ShowDatePicker(ViewModel.DateOfBirth);
                }
            };
        }

        protected override void AttachBindings()
        {
            base.AttachBindings();

            // Paired with the removals in OnBindingsDetached. Attaching twice without detaching
            // would open the picker twice for one tap.
            _dateOfBirth.Click += _dobClick;


            _dateOfBirth.FocusChange += _dobFocusChange;
            
            Bind(ViewModel.PassportNumber, _documentNumber, _documentNumberError, _documentNumberTitle, true);
            Bind(ViewModel.GivenName, _givenName, _givenNameError, _givenNameTitle, true);
            Bind(ViewModel.FamilyName, _familyName, _familyNameError, _familyNameTitle, true);
            Bind(ViewModel.DateOfBirth, _dateOfBirth, _dateOfBirthError, _dateOfBirthTitle);
            Bind(ViewModel.Gender, _gender, _genderError, _genderTitle);
            Bind(ViewModel.ConsentProvided, _consent, _consentError, _consentTitle);
            Bind(ViewModel.PageBanner, _informationIcon, _banner);
            Bind(ViewModel.ScreenBar, _actionTitle, _screenTitle);

            // The PageBanner binding above sets only the icon and text. This extra binding shows
            // or hides the whole container whenever PageBanner.Visible changes, and Gone also
            // frees its space.
            AddBinding(new Binding<bool, bool>(
                ViewModel.PageBanner, 
                () => ViewModel.PageBanner.Visible)
            .WhenSourceChanges(() =>
            {
                _bannerContainer.Visibility = ViewModel.PageBanner.Visible ? ViewStates.Visible : ViewStates.Gone;
            }));
        }

        /// <summary>
        /// Does not call the base method, so this class only hides Next while the keyboard is up.
        /// Subclasses that call base keep that behaviour and add their own.
        /// </summary>
        protected override void OnKeyboardVisibilityChanged(object sender, Events.Keyboard.SoftwareKeyboardEventArgs args)
        {
            ToggleViewVisibility(NextButton, !args.IsVisible);
        }

        protected override void OnBindingsDetached()
        {
            base.OnBindingsDetached();

            // Removes the same instances added in AttachBindings, so the view stops calling this
            // activity after detach.
            _dateOfBirth.Click -= _dobClick;

            _dateOfBirth.FocusChange -= _dobFocusChange;
        }
    }
}
