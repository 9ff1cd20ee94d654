/*
 * Shows an alert step screen in portrait. Once its view model is loaded, the activity inflates its
 * layout, finds the title, description, code, icon and the two navigation buttons, and picks the
 * icon image from the view model's icon type. AttachBindings then connects those views to the view
 * model's properties, so it depends on the view fields already being assigned.
 */
using Android.App;
using Android.Content.PM;
using Android.Widget;
using pribeRel.Droid.Steps;
using pribeRel.Presentation.Contract.Steps.Alerts;

namespace pribeRel.Droid.Views.Alert
{
    [Activity(Label = "pribeRel", ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/pribeRel.Theme.Splash")]
    public class AlertComponentActivity : StepActivity<AlertViewModel>
    {
        /// <summary>
        /// View fields stay null until OnViewModelLoaded finds them in the inflated layout.
        /// </summary>
        private TextView _title;
        private TextViewHTML _description;
        private TextView _code;
        private Button _nextButton;
        private Button _previousButton;
        private ImageView _icon;

        protected override void OnViewModelLoaded()
        {
            SetContentView(Resource.Layout.AlertComponentActivity_Layout);

            _title          = FindViewById<TextView>(Resource.Id.AlertComponentActivity_Title);
            _description    = FindViewById<TextViewHTML>(Resource.Id.AlertComponentActivity_Description);
            _code           = FindViewById<TextView>(Resource.Id.AlertComponentActivity_Code);
            _nextButton     = FindViewById<Button>(Resource.Id.AlertComponentActivity_Next);
            _previousButton = FindViewById<Button>(Resource.Id.AlertComponentActivity_Previous);
            _icon   = FindViewById<ImageView>(Resource.Id.AlertComponentActivity_Icon);

            // Runs after the lookup above because it writes into the _icon just found.
            SetupImage();
        }

        protected override void AttachBindings()
        {
            // The base bindings are attached before this screen's own.
            base.AttachBindings();

            Bind(ViewModel.NextButton, _nextButton, true);
            Bind(ViewModel.PreviousButton, _previousButton, true);

            Bind(ViewModel.Title, _title);
            Bind(ViewModel.Content, _description);
            Bind(ViewModel.Code, _code);

            //bind icon
            Bind(ViewModel.InfoIcon, _icon, true);
        }

        private void SetupImage()
        {
            // Maps each known icon type to a drawable; any other value hits the default branch,
            // which leaves the icon as the layout defines it.
            switch (ViewModel.IconType)
            {
                case AlertIconType.Information:
                    _icon.SetImageResource(Resource.Drawable.alert_image_oops);
                    break;
                case AlertIconType.Warning:
                    _icon.SetImageResource(Resource.Drawable.alert_warning_image);
                    break;
                case AlertIconType.Success:
                    _icon.SetImageResource(Resource.Drawable.alert_secure_hand_image);
                    break;
                default:
                    break;
            }
        }
    }
}
