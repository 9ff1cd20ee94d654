/*
 * Shows the terms of use step: a heading, a description, terms and privacy links, and accept and
 * decline buttons. OnViewModelLoaded inflates the layout and looks up the views. AttachBindings
 * runs the base bindings and ties each view to its view model control.
 */
using Android.App;
using Android.Content.PM;
using GalaSoft.MvvmLight.Helpers;
using pribeRel.Droid.Views;
using pribeRel.Presentation.Contract.Steps.TermsAndConditions;
using Newtonsoft.Json.Linq;
using Android.Widget;
using pribeRel.Presentation.Contract;
using Android.Graphics;

namespace pribeRel.Droid.Steps.TermsAndConditions
{
    /// <summary>
    /// Unlike the other step screens, this activity sets no soft-input mode.
    /// </summary>
    [Activity(Label = "pribeRel", ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/pribeRel.Theme.NoActionBar")]
    public class TermsAndConditionsActivity : StepActivity<TermsAndConditionsViewModel>
    {
        #region Private Fields

        private TextView _title;
        private TextView _descriptionText;
        private TextViewHTML _termsAndConditionsText;
        private TextViewHTML _privacyText;
        private Button _nextButton;
        private Button _cancelButton;

        #endregion

        #region Protected Methods

        protected override void OnViewModelLoaded()
        {
            // The content view is set before the lookups so that each id resolves within this
            // layout.
            SetContentView(Resource.Layout.terms_and_conditions);

            _title = FindViewById<TextView>(Resource.Id.termsOfUseHeadingLabel);
            _descriptionText = FindViewById<TextView>(Resource.Id.descriptionText);
            _termsAndConditionsText = FindViewById<TextViewHTML>(Resource.Id.TermsAndConditionsText);
            _privacyText = FindViewById<TextViewHTML>(Resource.Id.privacyText);
            _nextButton = FindViewById<Button>(Resource.Id.nextButton);
            _cancelButton = FindViewById<Button>(Resource.Id.cancel_button);
        }

        protected override void AttachBindings()
        {
            base.AttachBindings();

            Bind(ViewModel.TermsOfUseHeadingLabel, _title);
            Bind(ViewModel.TermsOfUseDescription, _descriptionText);
            // The terms and privacy links are shown through TextViewHTML views, while the heading
            // and description use plain TextViews.
            Bind(ViewModel.TermsAndConditionsLink, _termsAndConditionsText);
            Bind(ViewModel.PrivacyLink, _privacyText);
            // The accept control drives the next button and the decline control drives the cancel
            // button, both with the trailing true.
            Bind(ViewModel.AcceptButton, _nextButton, true);
            Bind(ViewModel.DeclineButton, _cancelButton, true);
        }

        #endregion
    }
}
