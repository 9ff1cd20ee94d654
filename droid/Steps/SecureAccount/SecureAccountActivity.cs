/*
 * Shows the secure-your-account screen with an image, a title, a description and two buttons, next
 * and not now. OnViewModelLoaded inflates the layout and looks up the views. AttachBindings ties
 * them to the matching view model controls. The status bar takes the header background color.
 */
using Android.App;
using Android.Content.PM;
using GalaSoft.MvvmLight.Helpers;
using pribeRel.Droid.Views;
using pribeRel.Presentation.Contract.Steps.SecureYourAccount;

using Binding = GalaSoft.MvvmLight.Helpers.Binding;
using Android.Widget;
using Android.Graphics;

namespace pribeRel.Droid.Steps.SecureAccount
{
    [Activity(Label = "pribeRel", WindowSoftInputMode = Android.Views.SoftInput.StateHidden, ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/pribeRel.Theme.NoActionBar")]
    public class SecureAccountActivity : StepActivity<SecureYourAccountViewModel>
    {
        #region Private Fields

        private ImageView _secureYouAccountImage;
        private TextView _secureYourAccountTitle;
        private TextViewHTML _secureYourAccountDescription;

        private Button _nextButton;
        private Button _notNowButton;

        #endregion

        #region Protected Methods

        protected override void OnViewModelLoaded()
        {
            // The layout must be the content view before the lookups below, or they return null.
            SetContentView(Resource.Layout.principal_finish);

            _secureYouAccountImage = FindViewById<ImageView>(Resource.Id.imagePrincipalFinished);
            // The title lives in the view whose id is termsOfUseHeadingLabel in this layout.
            _secureYourAccountTitle = FindViewById<TextView>(Resource.Id.termsOfUseHeadingLabel);
            _secureYourAccountDescription = FindViewById<TextViewHTML>(Resource.Id.descriptionPrincipal);
            _nextButton = FindViewById<Button>(Resource.Id.nextButton);
            _notNowButton = FindViewById<Button>(Resource.Id.noSecure);
        }

        protected override void AttachBindings()
        {
            base.AttachBindings();

            Bind(ViewModel.ImageControl, _secureYouAccountImage);
            Bind(ViewModel.TitleControl, _secureYourAccountTitle);
            Bind(ViewModel.DescriptionControl, _secureYourAccountDescription);
            // Both buttons are bound with the trailing true; the image, title and description
            // bindings are not.
            Bind(ViewModel.NextStepsButton, _nextButton, true);
            Bind(ViewModel.NotNowButton, _notNowButton, true);
        }
        /// <summary>
        /// Replaces the base status bar color with the header background color.
        /// </summary>
        protected override Color GetStatusBarColor()
        {
            // The two-argument GetColor resolves the color against this activity's current theme.
            var color = Resources.GetColor(Resource.Color.priberel_background_header, Theme);

            return color;
        }
        #endregion
    }
}
