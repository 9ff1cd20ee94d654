/*
 * A label control that adds a fixed description string next to the label; the description is not
 * checked and may be null.
 */
using EnsureThat;
using GalaSoft.MvvmLight;

namespace pribeRel.Presentation.Contract.Controls
{
    public class HTMLLabelControl : LabelControl
    {
        public string Description { get; }

        public HTMLLabelControl
        (
            string label,
            string description,
            string locatorId
            ) : base(label, locatorId) 
        {
            Description = description;
        }
    }
}
