/*
 * Shows the tutorial as swipeable pages with tab dots, a done button and a help button.
 * OnViewModelLoaded builds the pager from the view model's pages, links the TabLayout to it and
 * registers a page change listener. AttachBindings wires the commands and the screen bar. On each
 * page change the view model decides whether that page shows the action buttons, and the back
 * button takes the opposite state.
 */
using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using GalaSoft.MvvmLight.Helpers;
using Google.Android.Material.Tabs;
using pribeRel.Presentation.Contract.Steps.Tutorial;
using AndroidX.ViewPager.Widget;

using pribeRel.Droid.Steps.HelpOverlay;

namespace pribeRel.Droid.Steps.Tutorial
{
    [Activity(Label = "pribeRel", Theme = "@style/pribeRel.Theme", ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustResize)]
    public class TutorialActivity : StepActivity<TutorialViewModel>
    {
        private RelativeLayout _screenBarTitle;
        private TabLayout _helpOverlayIndicator;
        private TextView _actionTitle;
        private Button _nextButton, _moreHelp;
        private View _actionContainer;
        private ViewPager _viewPager;

        protected override void OnViewModelLoaded()
        {
            SetActionBar(Resource.Id.toolbar, "How to use pribeRel");
            SetContentView(Resource.Layout._3_tutorial_activity);

            _screenBarTitle = FindViewById<RelativeLayout>(Resource.Id.screenBarTitle);
            _actionTitle = FindViewById<TextView>(Resource.Id.actionTitle);
            BackButton = FindViewById<ImageButton>(Resource.Id.backButton);
            _nextButton = FindViewById<Button>(Resource.Id.nextButton);
            _moreHelp = FindViewById<Button>(Resource.Id.moreHelp);
            _actionContainer = FindViewById<View>(Resource.Id.actionContainer);

            _viewPager = FindViewById<ViewPager>(Resource.Id._3_tutorial_viewPager);
            // Pages come from the view model once; the adapter is not replaced afterwards.
            _viewPager.Adapter = new HelpOverlayPageAdapter(ViewModel.Pages);

            _helpOverlayIndicator = FindViewById<TabLayout>(Resource.Id._3_tutorial_indicator);
            // Passing true lets the tabs refresh when the adapter's data changes.
            _helpOverlayIndicator.SetupWithViewPager(_viewPager, true);

            // The listener calls OnPageChanged, which reads BackButton and _actionContainer, so
            // both are assigned above before the listener is registered.
            _viewPager.AddOnPageChangeListener(new OnHelpOverlayPageChangeListener(OnPageChanged));
        }

        protected override void AttachBindings()
        {
            base.AttachBindings();

            Bind(ViewModel.ScreenBar, _actionTitle, _screenBarTitle);
            Bind(ViewModel.PageIndicatorIcon, _helpOverlayIndicator, _viewPager);
            Bind(ViewModel.DoneButton, _nextButton, true);
            Bind(ViewModel.HelpButton, _moreHelp);
            Bind(ViewModel.BackButton, BackButton);
        }

        private void OnPageChanged(int index)
        {
            // Invisible rather than Gone keeps the views' space, so the layout does not shift
            // between pages. For example, if IsNextVisible returns true only for the last page,
            // that page shows the actions and hides the back button, and every other page does the
            // reverse.
            _actionContainer.Visibility = ViewModel.IsNextVisible(index) ? ViewStates.Visible : ViewStates.Invisible;
            BackButton.Visibility = ViewModel.IsNextVisible(index) ? ViewStates.Invisible : ViewStates.Visible;
        }
    }
}
