/*
 * Describes how a screen is entered: a fixed transition set at construction, an optional one-shot
 * override, and whether navigation controls are drawn white. Assigning Transition stores an
 * override that the next read returns and then clears, so later reads fall back to the
 * constructor's transition.
 */
namespace pribeRel.Presentation.Contract.Navigation
{
    public class NavigationInfo : INavigationInfo
    {
        private readonly TransitionStyle _transition;
        /// <summary>
        /// Null unless a one-shot override is waiting to be read.
        /// </summary>
        private TransitionStyle? _temporaryTransition;

        public NavigationInfo() : this(TransitionStyle.SlideRightIn)
        {
        }

        public NavigationInfo(TransitionStyle enterTransition) : this(enterTransition, false)
        {
        }

        public NavigationInfo(TransitionStyle enterTransition, bool whiteNavigationControls)
        {
            _transition = enterTransition;
            WhiteNavigationControls = whiteNavigationControls;
        }

        public bool WhiteNavigationControls { get; private set; }

        /// <summary>
        /// Reads the constructor transition, not a pending override, so a None transition hides the
        /// back arrow; subclasses may override this.
        /// </summary>
        public virtual bool ShowBackArrow => _transition != TransitionStyle.None;

        public TransitionStyle Transition
        {
            get
            {
                if (!_temporaryTransition.HasValue)
                {
                    return _transition;
                }

                var temporaryTransition = _temporaryTransition ?? _transition;
                // Clearing makes the override last for one read: after Transition = FadeIn, the
                // first read gives FadeIn and the second gives the constructor value again.
                _temporaryTransition = default(TransitionStyle?);
                return temporaryTransition;
            }
            set { _temporaryTransition = value; }
        }
    }
}
