/*
 * Titled label that also carries a resource image control and a required non-blank description.
 * The argument named labelLocatorId becomes the root from which the title, label and chevron
 * locators derive.
 */
using EnsureThat;

namespace pribeRel.Presentation.Contract.Controls
{
    public class TitledLabelWithResourceImageControl : TitledLabelControl
    {
        public ResourceImageControl ResourceImageControl { get; }
        public string Description { get; }

        public TitledLabelWithResourceImageControl
        (
            ResourceImageControl resourceImageControl,
            string title,
            string label,
            string description,
            string labelLocatorId
        ) : base(title, label, labelLocatorId)
        {
            EnsureArg.IsNotNullOrWhiteSpace(description);
            this.ResourceImageControl = resourceImageControl;
            Description = description;
        }
    }
}
