/*
 * Runs the onboarding pager: the window is made full screen with a transparent status bar, then
 * the pages from the view model feed a ViewPager whose tab indicator follows it. Page changes go
 * through OnPageChanged, which shows the action area and start button only on the last page and
 * writes the current page back to the view model. The root layout's bottom margin grows by the
 * navigation bar height.
 */
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.ViewPager.Widget;
using Google.Android.Material.Tabs;
using pribeRel.Droid.Steps.HelpOverlay;
using pribeRel.Presentation.Contract.Steps.OnBoarding;

namespace pribeRel.Droid.Steps.OnBoarding
{
    [Activity(
        Label = "pribeRel",
        ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait,
        Theme = "@style/pribeRel.Theme.NoActionBar.WhiteStatusBarText",
        WindowSoftInputMode = SoftInput.AdjustResize)]
    public class OnBoardingActivity : StepActivity<OnBoardingViewModel>
    {
        private LinearLayout _rootView;
        private ViewPager _viewPager;
        private Button _nextButton;
        private ImageButton _closeButton;
        private View _actionContainer;
        private OnBoardingPageAdapter _pageAdapter;
        private TabLayout _onboardingPageIndicator;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Called before base.OnCreate, so the full-screen flags are in place before the base
            // class handles creation.
            SetupFullScreen();
            base.OnCreate(savedInstanceState);
        }

        protected override void OnViewModelLoaded()
        {
            SetContentView(Resource.Layout.activity_onboarding);

            _rootView = FindViewById<LinearLayout>(Resource.Id.rootView);
            var layoutParams = _rootView.LayoutParameters as FrameLayout.LayoutParams;
            // Adds the navigation bar height to the existing margin; a 16 px margin with a 48 px
            // bar becomes 64 px.
            layoutParams.BottomMargin += GetNavigationBarHeight();

            _actionContainer = FindViewById<View>(Resource.Id.actionContainer);
            _viewPager = FindViewById<ViewPager>(Resource.Id.viewPager);
            _pageAdapter = new OnBoardingPageAdapter(ViewModel.Pages);
            _viewPager.Adapter = _pageAdapter;
            _onboardingPageIndicator = FindViewById<TabLayout>(Resource.Id.onboardingPageIndicator);
            // The true argument makes the tab indicator refresh when the adapter's content
            // changes.
            _onboardingPageIndicator.SetupWithViewPager(_viewPager, true);
            _viewPager.AddOnPageChangeListener(new OnHelpOverlayPageChangeListener(OnPageChanged));
            _nextButton = FindViewById<Button>(Resource.Id.nextButton);
            _nextButton.SetBackgroundColor(Resources.GetColor(Resource.Color.colorCTADisabled, Theme));
            _closeButton = FindViewById<ImageButton>(Resource.Id.closeButton);
        }

        protected override void AttachBindings()
        {
            base.AttachBindings();

            Bind(ViewModel.PageIndicator, _onboardingPageIndicator, _viewPager);
            Bind(ViewModel.StartButton, _nextButton, claimSpaceOnInvisible: false);
            Bind(ViewModel.CloseButton, _closeButton);
        }

        private void OnPageChanged(int index)
        {
            // With four pages only index 3 counts as last; on other pages the container is
            // Invisible, which keeps its space in the layout.
            _actionContainer.Visibility = index == ViewModel.Pages.Length - 1
                ? ViewStates.Visible
                : ViewStates.Invisible;
            ViewModel.StartButton.Visible = index == ViewModel.Pages.Length - 1;
            ViewModel.PageIndicator.CurrentPage = index;
        }

        private void SetupFullScreen()
        {
            // LayoutStable with LayoutFullscreen lets content draw behind the status bar while
            // keeping insets steady as system bars toggle.
            var flags = (StatusBarVisibility)(SystemUiFlags.LayoutStable
                                              | SystemUiFlags.LayoutFullscreen);

            Window.DecorView.SystemUiVisibility = flags;
            
            ChangeStatusBarColor(Color.Transparent);
        }

        private int GetNavigationBarHeight()
        {
            // Reads the platform's navigation_bar_height dimension; GetIdentifier returns 0 when
            // it is absent, which yields a height of 0.
            var resourceId = Resources.GetIdentifier("navigation_bar_height", "dimen", "android");
            if (resourceId > 0)
            {
                return Resources.GetDimensionPixelSize(resourceId);
            }
            return 0;
        }
    }
}
