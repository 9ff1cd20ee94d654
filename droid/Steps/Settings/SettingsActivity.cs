/*
 * Settings screen. OnViewModelLoaded sets the navigation bar colour and the action bar, inflates
 * the layout, and fills a RecyclerView with a SettingsActionListViewAdapter over the view model's
 * section list. AttachBindings binds the title bar and the back button. When a result arrives
 * under SettingsRequestCode, the token registration manager from the application's dependency
 * service is told the token may have changed. Other request codes only reach the base handler.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Widget;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Steps.Settings;
using AndroidX.RecyclerView.Widget;
using Android.Views;
using pribeRel.Services.Dependency.Contract;

namespace pribeRel.Droid.Steps.Settings
{
    [Activity(
        Label = "pribeRel",
        Theme = "@style/pribeRel.Theme",
        WindowSoftInputMode = Android.Views.SoftInput.AdjustResize,
        ScreenOrientation = ScreenOrientation.Portrait)]
    public class SettingsActivity : StepActivity<SettingsViewModel>
    {
        private RelativeLayout _screenBarTitle;
        private TextView _actionTitle;
        /// <summary>
        /// Results return to the activity that started them, so other activities reusing 100 do not
        /// collide with this one.
        /// </summary>
        public const int SettingsRequestCode = 100;

        private LinearLayoutManager _layoutManager;

        /// <summary>
        /// The cast throws InvalidCastException if the application object is not a BaseApplication.
        /// </summary>
        private IDependencyService DependencyService => ((BaseApplication) Application).DependencyService;


        protected override void OnViewModelLoaded()
        {
            Window.SetNavigationBarColor(Resources.GetColor(Resource.Color.app_background, Theme));
            SetActionBar(Resource.Layout.action_bar, Resource.String.action_summary_screen_title);
            SetContentView(Resource.Layout.fragment_settings);

            _screenBarTitle = FindViewById<RelativeLayout>(Resource.Id.screenBarTitle);
            _actionTitle = FindViewById<TextView>(Resource.Id.action_title);
            var recyclerView = FindViewById<RecyclerView>(Resource.Id.action_table);

            BackButton = FindViewById<ImageButton>(Resource.Id.back_button);
            
            _layoutManager = new LinearLayoutManager(this);
            recyclerView.SetLayoutManager(_layoutManager);
            // HasFixedSize lets the list skip relayout of itself when items change. Disabling
            // nested scrolling keeps it from taking part in nested scrolling with a parent.
            recyclerView.HasFixedSize = true;
            recyclerView.NestedScrollingEnabled = false;
            recyclerView.SetAdapter(new SettingsActionListViewAdapter(ViewModel.SettingsSectionList));
        }

        protected override void AttachBindings()
        {
            base.AttachBindings();
            Bind(ViewModel.ScreenBar, _actionTitle, _screenBarTitle);
            Bind(ViewModel.BackButton, BackButton);
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode,
            Intent data)
        {
            // resultCode and data are not checked, so any result under this code, including a
            // cancel, triggers the call. The null-conditionals skip it when the service or manager
            // is null.
            if (requestCode == SettingsRequestCode)
            {
                var tokenRegistrationManager = DependencyService?.Resolve<ITokenRegistrationManager>();
                tokenRegistrationManager?.HandleTokenChanged();
            }

            base.OnActivityResult(requestCode, resultCode, data);
        }
    }
}
