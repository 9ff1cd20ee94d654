using System;
using AndroidX.ViewPager.Widget;

namespace pribeRel.Droid.Steps.HelpOverlay
{
    /// <summary>
    /// Page-change listener for the help overlay, onboarding and tutorial pagers: tells the screen which page is now
    /// shown (the screen then shows or hides its buttons and moves the page indicator).
    /// </summary>
    public class OnHelpOverlayPageChangeListener : Java.Lang.Object, ViewPager.IOnPageChangeListener
    {
        private readonly Action<int> _onPageChanged;

        public OnHelpOverlayPageChangeListener(Action<int> onPageChanged)
        {
            // A null callback is rejected here, so OnPageSelected never has to check it.
            _onPageChanged = onPageChanged ?? throw new ArgumentNullException(nameof(onPageChanged));
        }

        public void OnPageSelected(int position) => _onPageChanged(position);

        /// <summary>
        /// Scroll progress and drag state are not used; only the settled page reaches the callback.
        /// </summary>
        public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
        {
        }

        public void OnPageScrollStateChanged(int state)
        {
        }
    }
}
