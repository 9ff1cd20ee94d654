/*
 * Tab-indicator helpers that keep a ViewPager, its TabLayout and a shared PageControl in step. The
 * tab listener copies the selected tab into PageControl and treats tapping the current tab again
 * as a move to the next page. The accessibility delegate gives each tab view a spoken description
 * and a click-action label, both taken from PageControl for that tab's index.
 */
using Android.App;
using Android.Content;
using AndroidX.ViewPager.Widget;
using GalaSoft.MvvmLight.Helpers;
using Google.Android.Material.Tabs;
using iProov.Android;
using pribeRel.Droid.Views;
using pribeRel.Presentation.Contract.Controls;
using PageControl = pribeRel.Presentation.Contract.Controls.PageControl;
using Object = Java.Lang.Object;
using Android.Views;
using Android.Views.Accessibility;

namespace pribeRel.Droid.Steps
{
    public class TabLayoutOnTabChangedListener : TabLayout.ViewPagerOnTabSelectedListener
    {
        private ViewPager _viewPager;
        private TabLayout _tabLayout;
        private PageControl _pageControl;

        public TabLayoutOnTabChangedListener(PageControl pageControl, ViewPager pager, TabLayout tabLayout) : base(pager)
        {
            _viewPager = pager;
            _tabLayout = tabLayout;
            _pageControl = pageControl;
        }

        public override void OnTabReselected(TabLayout.Tab tab)
        {
            // Advances one page unless already on the last tab: with three tabs, a reselect on
            // page 0 moves to 1, while one on page 2 does nothing. Focus is announced on the new
            // tab so screen readers follow the move.
            if (_viewPager.CurrentItem < _tabLayout.TabCount - 1)
            {
                var fPos = _viewPager.CurrentItem + 1;
                _viewPager.SetCurrentItem(fPos, true);
                var tabView = _tabLayout.GetTabAt(fPos).View;

                tabView.SendAccessibilityEvent(EventTypes.ViewFocused);
            }
        }

        public override void OnTabSelected(TabLayout.Tab tab)
        {
            // PageControl is updated before the base listener switches the pager page.
            _pageControl.CurrentPage = _tabLayout.SelectedTabPosition;
            base.OnTabSelected(tab);
        }
    }

    public class TabAccessibilityDelegate : View.AccessibilityDelegate
    {
        private ViewPager _viewPager { get; }
        private TabLayout _tabLayout { get; }
        private PageControl _pageIndicatorIcon  { get; }
        private int _tabIndex  { get; }

        public TabAccessibilityDelegate(PageControl pageIndicatorIcon, ViewPager pager, TabLayout tabLayout, int tabIndex)
        {
            _pageIndicatorIcon = pageIndicatorIcon;
            _viewPager = pager;
            _tabLayout = tabLayout;
            _tabIndex = tabIndex;
        }

        public override void OnInitializeAccessibilityNodeInfo(View host, Android.Views.Accessibility.AccessibilityNodeInfo info)
        {
            // Null texts from PageControl become empty strings, so the node never gets a null
            // description or action label.
            var description = _pageIndicatorIcon.GetCurrentPageDescription(_tabIndex) ?? "";
            var action = _pageIndicatorIcon.GetNextPageCurrentActionDescription(_tabIndex) ?? "";

            host.ContentDescription = description;
            base.OnInitializeAccessibilityNodeInfo(host, info);

            // Replaces the generic click announcement with PageControl's action text, reusing the
            // standard click action id so activating it still performs a click.
            info.AddAction(new Android.Views.Accessibility.AccessibilityNodeInfo.AccessibilityAction(Android.Views.Accessibility.AccessibilityNodeInfo.AccessibilityAction.ActionClick.Id, new Java.Lang.String(action)));
        }
    }
}
