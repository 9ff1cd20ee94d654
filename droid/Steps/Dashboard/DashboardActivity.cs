/*
 * Drives the portrait dashboard screen from its DashboardViewModel. Once the view model has
 * loaded, OnViewModelLoaded inflates the layout, caches its views and sets up the content list
 * with a vertical LinearLayoutManager. It then fills the help link and applies the current
 * authentication strength before calling the base. AttachBindings ties view-model values to those
 * views. A change in AuthenticationStrength redraws the strength bar, switches between the help
 * link and the documents area, and rebuilds the list adapter from ViewModel.Content. A change in
 * IsSystemIdentity enables or dims the settings tab. Work that binding callbacks trigger is posted
 * to the UI thread.
 */
using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using GalaSoft.MvvmLight.Helpers;
using Binding = GalaSoft.MvvmLight.Helpers.Binding;
using pribeRel.Droid.Views;
using pribeRel.Droid.Views.ActionTable;
using pribeRel.Presentation.Contract.Controls;
using pribeRel.Presentation.Contract.Steps.Dashboard;

namespace  pribeRel.Droid.Steps.Dashboard
{
    /// <summary>
    /// Portrait only. The soft keyboard stays hidden and does not resize the layout.
    /// </summary>
    [Activity(Label = "pribeRel", Theme = "@style/pribeRel.Theme.Dashboard", WindowSoftInputMode = SoftInput.AdjustNothing | SoftInput.StateAlwaysHidden, ScreenOrientation = ScreenOrientation.Portrait)]
    public class DashboardActivity : NotificationStepActivity<DashboardViewModel>
    {
        private ImageView _dashboardLogo;
        private ImageView _identityStrengthBar;
        private TextViewHTML _identityStrengthTitle;
        private TextViewHTML _greetingTitle;
        private View _helpLinkContainer;
        private View _about;
        private View _account;
        private View _settings;
        private View _documentsContentView;
        private RecyclerView _dashboardContent;

        protected override void OnViewModelLoaded()
        {
            // The content view must be set before the FindViewById calls below, or they return
            // null.
            SetContentView(Resource.Layout.activity_dashboard);

            _dashboardLogo = FindViewById<ImageView>(Resource.Id.DashboardLogo);   
            _identityStrengthBar = FindViewById<ImageView>(Resource.Id.IdentityStrengthBarIcon);
            _identityStrengthTitle = FindViewById<TextViewHTML>(Resource.Id.IdentityStrengthTitle);

            _greetingTitle = FindViewById<TextViewHTML>(Resource.Id.GreetingText);
            _helpLinkContainer = FindViewById<View>(Resource.Id.HelpView);

            _account = FindViewById(Resource.Id.MyAccountTabButton);
            _about = FindViewById(Resource.Id.AboutTabButton);
            _settings = FindViewById(Resource.Id.SettingsTabButton);

            _documentsContentView = FindViewById<View>(Resource.Id.DocumentsContainer);

            _dashboardContent = FindViewById<RecyclerView>(Resource.Id.dashboardContent);
            var stackLayoutManager = new LinearLayoutManager(this);
            _dashboardContent.SetLayoutManager(stackLayoutManager);
            // The list's size can change with its contents. Nested scrolling is turned off, so the
            // list does not take part in nested scroll dispatch with a scrolling parent.
            _dashboardContent.HasFixedSize = false;
            _dashboardContent.NestedScrollingEnabled = false;

            // The help link is filled first. SetDashboardItemsVisibilityForAuthStrength then sets
            // its visibility and also creates the first list adapter.
            SetUpDashboardItems();
            SetDashboardItemsVisibilityForAuthStrength();
            
            base.OnViewModelLoaded();
        }

        private void SetUpDashboardItems()
        {
            SetupHelpLink();
        }
        
        private void SetupHelpLink()
        {
            _helpLinkContainer.FindViewById<TextView>(Resource.Id.TitleTextView).Text = ViewModel.HelpButton.Label;
            // The tutorial icon is looked up by resource name at run time. GetIdentifier returns 0
            // if no drawable has that name.
            _helpLinkContainer.FindViewById<ImageView>(Resource.Id.ImageView).SetImageResource(Resources.GetIdentifier("ic_tutorial", "drawable", PackageName));
            
            Bind(ViewModel.HelpButton, _helpLinkContainer);
        }

        /// <summary>
        /// Binding callbacks may arrive off the UI thread, so the whole update is posted to it.
        /// </summary>
        internal void OnIdentityStrengthChanged()
        {
            RunOnUiThread(SetDashboardItemsVisibilityForAuthStrength);
        }

        private void SetDashboardItemsVisibilityForAuthStrength()
        {
            UpdateIdentityStrength(ViewModel.AuthenticationStrength);
            RenderHelpButton();
        }

        private void RenderHelpButton()
        {
            // The documents area and the help link exclude each other: when ShowHelp is true only
            // the help link shows, and otherwise only the documents area shows.
            _documentsContentView.Visibility = ViewModel.ShowHelp ? ViewStates.Gone : ViewStates.Visible;
            _helpLinkContainer.Visibility = ViewModel.ShowHelp ? ViewStates.Visible : ViewStates.Gone;
        }

        protected override void AttachBindings()
        {
            base.AttachBindings();

            // Both custom bindings below rely on the view fields that OnViewModelLoaded assigns.
            BindAuthentationStrength(OnIdentityStrengthChanged);

            BindIsAnonymous(() => RunOnUiThread(() =>
            {
                // Enabled, Clickable and alpha all follow AllowSettings, and alpha 0.4 dims the
                // tab while it is disabled. The binding fires on changes to IsSystemIdentity but
                // reads AllowSettings.
                _settings.Enabled = ViewModel.AllowSettings;
                _settings.Clickable = ViewModel.AllowSettings;
                _settings.Alpha = ViewModel.AllowSettings ? 1f : 0.4f;

                if (!_settings.Enabled)
                {
                    // A disabled settings tab is hidden from accessibility services. If the view
                    // is a DashboardTabView, its override passes the same value to its title.
                    _settings.ImportantForAccessibility = ImportantForAccessibility.No;
                }
            }));
            
            Bind(ViewModel.DashboardLogo, _dashboardLogo, true);
            Bind(ViewModel.GreetingText, _greetingTitle);
            Bind(ViewModel.IdentityStrengthMessageText, _identityStrengthTitle);

            Bind(ViewModel.MyAccountTabButton, _account);
            Bind(ViewModel.AboutTabButton, _about);
            Bind(ViewModel.SettingsTabButton, _settings);
        }

        private void UpdateIdentityStrength(IdentityProofingInformation strength)
        {      
            // Any strength other than Basic, Standard or Strong, including Locked-like or unknown
            // values, keeps the locked image.
            var imgName = "identity_strength_locked";

            if (strength == IdentityProofingInformation.Basic) imgName = "identity_strength_basic";
            else if (strength == IdentityProofingInformation.Standard) imgName = "identity_strength_standard";
            else if (strength == IdentityProofingInformation.Strong) imgName = "identity_strength_strong";

            var resourceId = Resources.GetIdentifier(imgName.ToLower(), "drawable", PackageName);

            _identityStrengthBar.SetImageResource(resourceId);
            Bind(ViewModel.IdentityStrengthBarIcon, _identityStrengthBar);

            // Content is read before posting. A new DashboardActionAdapter is built on each
            // strength change, which runs SetData again over the current sections.
            var content = ViewModel.Content;
            RunOnUiThread(() =>
            {
                _dashboardContent.SetAdapter(new DashboardActionAdapter(content));
                _dashboardContent.GetAdapter().NotifyDataSetChanged();
            });
        }

        private void BindIsAnonymous(System.Action action)
        {
            // Runs the action whenever IsSystemIdentity changes on the view model. AddBinding
            // keeps the binding so it stays alive with the activity.
            var binding = new Binding<bool, bool>(ViewModel, nameof(ViewModel.IsSystemIdentity))
                .WhenSourceChanges(action);

            AddBinding(binding);
        }

        private void BindAuthentationStrength(System.Action action)
        {
            // Same pattern as BindIsAnonymous, but for AuthenticationStrength. Here the action is
            // OnIdentityStrengthChanged.
            var binding = new Binding<IdentityProofingInformation, IdentityProofingInformation>(ViewModel, nameof(ViewModel.AuthenticationStrength))
                .WhenSourceChanges(action);

            AddBinding(binding);
        }
    }
}
