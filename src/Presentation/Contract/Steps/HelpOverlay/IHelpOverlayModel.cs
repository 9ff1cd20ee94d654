/*
 * Content of a help overlay: an image control plus title and description labels.
 */
using pribeRel.Presentation.Contract.Controls;

namespace pribeRel.Presentation.Contract.Steps.HelpOverlay
{
    public interface IHelpOverlayModel
    {
        ResourceImageControl Image { get; }

        LabelControl Title { get; }

        LabelControl Description { get; }
    }
}
