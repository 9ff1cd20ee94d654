/*
 * Navigation settings for overlay screens, defaulting to a fade-in transition with white
 * navigation controls; the second constructor passes both choices straight to the base.
 */
namespace pribeRel.Presentation.Contract.Navigation
{
    public class OverlayNavigationInfo : NavigationInfo
    {
        public OverlayNavigationInfo() : this(TransitionStyle.FadeIn, whiteNavigationControls: true)
        {
        }

        public OverlayNavigationInfo(TransitionStyle transitionStyle, bool whiteNavigationControls) : base(transitionStyle, whiteNavigationControls) 
        {
        }
    }
}
