/*
 * A label paired with a resource image control and a required non-blank description; the image
 * control itself is stored without a null check.
 */
using EnsureThat;
using GalaSoft.MvvmLight;

namespace pribeRel.Presentation.Contract.Controls
{
    public class LabelledResourceImageControl: LabelControl
    {
        public ResourceImageControl ResourceImageControl { get; private set; }
        public string Description { get; private set; }

        public LabelledResourceImageControl
        (
            ResourceImageControl resourceImageControl,
            string label,
            string description,
            string labelLocatorId
        ) : base (label, labelLocatorId)
        {
            EnsureArg.IsNotNullOrWhiteSpace(description);
            this.ResourceImageControl = resourceImageControl;
            Description = description;
        }
    }
}
