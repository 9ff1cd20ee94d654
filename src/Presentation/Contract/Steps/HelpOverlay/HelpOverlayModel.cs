/*
 * Builds the three display controls of a help overlay from plain strings. Each control's locator
 * id is made by adding a suffix to one shared root.
 */
using EnsureThat;
using pribeRel.Presentation.Contract.Controls;

namespace pribeRel.Presentation.Contract.Steps.HelpOverlay
{
    public class HelpOverlayModel : IHelpOverlayModel
    {
        public ResourceImageControl Image { get; }
        public LabelControl Title { get; }
        public LabelControl Description { get; }

        public HelpOverlayModel(string image, string title, string description, string rootLocatorIdentifier)
        {
            // All four arguments must be non-blank. EnsureArg throws on null, empty or whitespace
            // input before any control is created.
            EnsureArg.IsNotNullOrWhiteSpace(image, nameof(image));
            EnsureArg.IsNotNullOrWhiteSpace(title, nameof(title));
            EnsureArg.IsNotNullOrWhiteSpace(description, nameof(description));
            EnsureArg.IsNotNullOrWhiteSpace(rootLocatorIdentifier, nameof(rootLocatorIdentifier));

            // Suffixes are appended with no separator. For example, the root "help." gives
            // "help.image", "help.heading" and "help.description".
            Image = new ResourceImageControl(image, rootLocatorIdentifier + "image", "Image");
            Title = new LabelControl(title, rootLocatorIdentifier + "heading");
            Description = new LabelControl(description, rootLocatorIdentifier + "description");
        }
    }
}
