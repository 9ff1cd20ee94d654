/*
 * Shows an error screen with a title, description, code and icon, each bound to the matching
 * member of DeadEndViewModel. OnViewModelLoaded inflates the layout and finds the four views.
 * AttachBindings runs the base bindings and then binds them.
 */
using Android.App;
using Android.Content.PM;
using GalaSoft.MvvmLight.Helpers;
using pribeRel.Droid.Views;
using pribeRel.Presentation.Contract.Steps.DeadEnd;

using Binding = GalaSoft.MvvmLight.Helpers.Binding;
using Android.Widget;
using Android.Text;

namespace pribeRel.Droid.Steps.DeadEnd
{
    [Activity(Label = "pribeRel", WindowSoftInputMode = Android.Views.SoftInput.StateHidden, ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/pribeRel.Theme.NoActionBar")]
    public class DeadEndActivity : StepActivity<DeadEndViewModel>
    {
        #region Private Fields

        private TextViewHTML _errorTitle;
        private TextViewHTML _errorDescription;
        private TextView _errorCode;
        private ImageView _icon;
        #endregion

        #region Protected Methods

        protected override void OnViewModelLoaded()
        {
            // The layout is set first so that the four FindViewById lookups resolve against it.
            SetContentView(Resource.Layout.mainDeadEndError);
            _errorTitle = FindViewById<TextViewHTML>(Resource.Id.errorTitle);
            _errorDescription = FindViewById<TextViewHTML>(Resource.Id.errorDescription);
            _errorCode = FindViewById<TextView>(Resource.Id.errorCode);
            _icon = FindViewById<ImageView>(Resource.Id.deadEndErrorIcon);
        }

        protected override void AttachBindings()
        {
            base.AttachBindings();

            // The title and description go to TextViewHTML views and the code goes to a plain
            // TextView.
            Bind(ViewModel.Title, _errorTitle);
            Bind(ViewModel.Description, _errorDescription);
            Bind(ViewModel.Code, _errorCode);
            // Only the icon binding passes the trailing true argument.
            Bind(ViewModel.Icon, _icon, true);
        }

        #endregion
    }
}
