/*
 * Shows a captured facial-verification photo with a description and lets the user submit it,
 * cancel, or retake it. OnViewModelLoaded inflates the layout and looks up the views into fields.
 * AttachBindings then connects view-model items to those fields, which stay null until
 * OnViewModelLoaded has assigned them. While the soft keyboard is visible, the three action
 * buttons are hidden.
 */
using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using pribeRel.Droid.Events.Keyboard;
using pribeRel.Droid.Views;
using pribeRel.Presentation.Contract.Controls;
using pribeRel.Presentation.Contract.Steps.FacialVerificationReviewPhoto;

namespace pribeRel.Droid.Steps.FacialVerificationIntro
{
    [Activity(Label = "pribeRel",
              Theme = "@style/pribeRel.Theme",
              WindowSoftInputMode = SoftInput.StateHidden,
              ScreenOrientation = ScreenOrientation.Portrait)]
    public class FacialVerificationReviewPhotoActivity : StepActivity<FacialVerificationReviewPhotoViewModel>
    {
        private RelativeLayout _screenTitle;
        private TextView _actionTitle;
        private TextViewHTML _reviewPhotoLabel;
        private ImageView _reviewPhoto;
        private Button _submitButton;
        private Button _cancelButton;
        private Button _retakePhotoButton;

        protected override void OnViewModelLoaded()
        {
            SetActionBar(Resource.Layout.Application_SimpleActionBar, ViewModel.Title.Label);
            SetContentView(Resource.Layout.TakePhotoReviewPage);

            // Each ID must exist in the inflated TakePhotoReviewPage or the action bar layout,
            // otherwise the lookup yields no view for the later binding.
            _screenTitle = FindViewById<RelativeLayout>(Resource.Id.Screen_ToolBar_Title);
            _actionTitle = FindViewById<TextView>(Resource.Id.Application_Title);
            _reviewPhoto = FindViewById<ImageView>(Resource.Id.ReviewPhoto);
            _reviewPhotoLabel = FindViewById<TextViewHTML>(Resource.Id.ReviewPhoto_Message);
            _submitButton = FindViewById<Button>(Resource.Id.Submit_Button);
            _cancelButton = FindViewById<Button>(Resource.Id.Cancel_Button);
            _retakePhotoButton = FindViewById<Button>(Resource.Id.Retake_Button);
        }

        protected override void AttachBindings()
        {
            // Calling the base first keeps whatever bindings StepActivity sets up before this
            // screen's own are added.
            base.AttachBindings();

            // The title item drives both the action bar text view and the toolbar title container.
            Bind(ViewModel.Title, _actionTitle, _screenTitle);
            Bind(ViewModel.ReviewImage, _reviewPhoto);
            Bind(ViewModel.ReviewDescription, _reviewPhotoLabel);

            Bind(ViewModel.SubmitButton, _submitButton, true);
            Bind(ViewModel.CancelButton, _cancelButton, true);
            Bind(ViewModel.RetakePhotoButton, _retakePhotoButton, true);
        }

        protected override void OnKeyboardVisibilityChanged(object sender, SoftwareKeyboardEventArgs args)
        {
            // The flag is negated, so the buttons reappear when the keyboard closes; for example,
            // IsVisible true hides all three.
            ToggleViewVisibility(_submitButton, !args.IsVisible);
            ToggleViewVisibility(_cancelButton, !args.IsVisible);
            ToggleViewVisibility(_retakePhotoButton, !args.IsVisible);
        }
    }
}
