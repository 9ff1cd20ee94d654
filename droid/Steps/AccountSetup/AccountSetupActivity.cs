/*
 * Builds the account setup screen by inflating its layout and wiring each view to a matching
 * control on the view model. OnViewModelLoaded looks up two logos, a disclaimer icon, a disclaimer
 * label, a disclaimer container and three buttons, then calls the base method. AttachBindings
 * first runs the base bindings, then binds each view to its control. The disclaimer container's
 * visibility is copied once from the label's Visible flag instead of being bound.
 */
using Android.App;
using GalaSoft.MvvmLight.Helpers;
using Android.Content.PM;
using pribeRel.Droid.Views;
using pribeRel.Presentation.Contract.Steps.AccountSetup;

using Binding = GalaSoft.MvvmLight.Helpers.Binding;
using Android.Widget;

namespace pribeRel.Droid.Steps.AccountSetup
{
    [Activity(Label = "pribeRel", Theme = "@style/pribeRel.Theme.Launch", WindowSoftInputMode = Android.Views.SoftInput.StateHidden, ScreenOrientation = ScreenOrientation.Portrait)]
    public class AccountSetupActivity : NotificationStepActivity<AccountSetupViewModel>
    {
        #region Private Fields

        private ImageView _atoLogo;
        private ImageView _pribeRelLogo;
        private ImageView _disclaimerIcon;
        private Button _registerButton;
        private Button _recoverButton;
        private Button _existingUserButton;
        private TextViewHTML _disclaimerLabel;
        private LinearLayout _disclaimerView;

        #endregion

        #region Protected Properties

        /// <summary>
        /// Returns true so the base activity shows white navigation control buttons on this screen.
        /// </summary>
        protected override bool WhiteNavigationControlButtons => true;

        #endregion

        #region Protected Methods

        protected override void OnViewModelLoaded()
        {
            // The layout is inflated first because FindViewById only finds ids in the current
            // content view and returns null for any other id.
            SetContentView(Resource.Layout.mainAccountSetup);

            _atoLogo = FindViewById<ImageView>(Resource.Id.ato_logo);
            _pribeRelLogo = FindViewById<ImageView>(Resource.Id.norrinex_id_logo);
            _disclaimerIcon = FindViewById<ImageView>(Resource.Id.disclaimerIcon);
            _registerButton = FindViewById<Button>(Resource.Id.registerButton);
            _recoverButton = FindViewById<Button>(Resource.Id.recoverButton);
            _existingUserButton = FindViewById<Button>(Resource.Id.existingUserButton);
            _disclaimerLabel = FindViewById<TextViewHTML>(Resource.Id.disclaimerLabel);
            _disclaimerView = FindViewById<LinearLayout>(Resource.Id.lockoutView);

            // The base method is called only after every field is assigned, so any later
            // base-class work sees the views.
            base.OnViewModelLoaded();
        }

        protected override void AttachBindings()
        {
            base.AttachBindings();

            // The trailing true is passed for the logos and buttons but not for the disclaimer
            // icon or label.
            Bind(ViewModel.ATOLogo, _atoLogo, true);
            Bind(ViewModel.PribeRelLogo, _pribeRelLogo, true);
            Bind(ViewModel.DisclaimerIcon, _disclaimerIcon);
            Bind(ViewModel.DisclaimerLabel, _disclaimerLabel);
            Bind(ViewModel.RegisterButton, _registerButton, true);
            Bind(ViewModel.RecoverButton, _recoverButton, true);
            Bind(ViewModel.ExistingUserButton, _existingUserButton, true);
            // This is a one-time assignment rather than a binding, so it reflects Visible only as
            // of this call. When Visible is false the container is Invisible, which keeps its
            // layout space.
            _disclaimerView.Visibility = ViewModel.DisclaimerLabel.Visible ? Android.Views.ViewStates.Visible : Android.Views.ViewStates.Invisible;
        }
        #endregion
    }
}
