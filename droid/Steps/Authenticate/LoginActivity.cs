/*
 * Shows the login entry screen. Once the view model loads, it inflates the login layout, finds two
 * logos, a welcome text view and the login button, and then calls the base method. AttachBindings
 * runs the base bindings and then ties each view to its control on the view model.
 */
using Android.App;
using GalaSoft.MvvmLight.Helpers;
using Android.Content.PM;
using Android.Widget;
using pribeRel.Presentation.Contract.Steps.Authenticate;
using pribeRel.Presentation.Contract;
using Android.Views;
using pribeRel.Droid.Events.Keyboard;

namespace pribeRel.Droid.Steps.Authenticate
{
    [Activity(Label = "pribeRel", Theme = "@style/pribeRel.Theme.Launch", WindowSoftInputMode = SoftInput.StateHidden, ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = Android.Content.PM.ConfigChanges.FontScale)]
    public class LoginActivity : NotificationStepActivity<LoginViewModel>
    {
        #region Private Fields

        private ImageView _auGovLogo;
        private ImageView _pribeRelLogo;
        private Button _loginButton;
        private TextView _welcomeMessageTV;

        #endregion

        #region Protected Properties

        /// <summary>
        /// Returns true so the base activity uses white navigation control buttons on this screen.
        /// </summary>
        protected override bool WhiteNavigationControlButtons => true;

        #endregion

        #region Protected Methods

        protected override void OnViewModelLoaded()
        {
            // The layout must be set before the lookups, or FindViewById returns null.
            SetContentView(Resource.Layout.mainLogin);

            _auGovLogo = FindViewById<ImageView>(Resource.Id.auLogo);
            _pribeRelLogo = FindViewById<ImageView>(Resource.Id.norrinex_id_logo);
            _welcomeMessageTV = FindViewById<TextView>(Resource.Id.welcomeMessage);
            _loginButton = FindViewById<Button>(Resource.Id.loginButton);

            // The base call comes last, so the four fields are assigned before base-class work
            // continues.
            base.OnViewModelLoaded();
        }

        protected override void AttachBindings()
        {
            base.AttachBindings();

            // The logos and the button are bound with a trailing true; the welcome text binding
            // omits it.
            Bind(ViewModel.AuGovLogo, _auGovLogo, true);
            Bind(ViewModel.PribeRelLogo, _pribeRelLogo, true);
            Bind(ViewModel.WelcomeText, _welcomeMessageTV);
            Bind(ViewModel.LoginButton, _loginButton, true);
        }

        #endregion
    }
}
