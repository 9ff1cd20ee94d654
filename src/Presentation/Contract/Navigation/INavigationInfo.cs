/*
 * Navigation presentation settings: a settable transition style, plus back-arrow and
 * white-controls flags.
 */
namespace pribeRel.Presentation.Contract.Navigation
{
    public interface INavigationInfo
    {
        TransitionStyle Transition { get; set; }
        bool WhiteNavigationControls { get; }
        bool ShowBackArrow { get; }
    }
}
