/*
 * Screen transition animations, with SlideUp as the zero-valued default and None as the last
 * member.
 */
namespace pribeRel.Presentation.Contract.Navigation
{
    public enum TransitionStyle
    {
        SlideUp,
        SlideDown,
        SlideRightIn,
        SlideLeftIn,
        SlideRightOut,
        SlideLeftOut,
        FadeIn,
        FadeOut,
        Gradient,
        None
    }
}
