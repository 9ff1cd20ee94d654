/*
 * Adds a change-notifying label to BaseControl; FormattedLabel returns the label unchanged unless
 * a subclass overrides it.
 */
using EnsureThat;
using GalaSoft.MvvmLight;

namespace pribeRel.Presentation.Contract.Controls  
{
    public class LabelledBaseControl : BaseControl
    {
        private string _label;
        public virtual string Label
        {
            get => _label;
            set => Set(ref _label, value);
        }

        public virtual string FormattedLabel
        {
            get => Label;
        }

        public LabelledBaseControl
        (
            string label, 
            string locatorID
        ) 
        : base(locatorID)
        {
            // Null labels are rejected but empty ones are allowed, which the shorter
            // LabelledButtonControl constructor relies on.
            EnsureArg.IsNotNull(label);
            Label = label;
        }
    }
}
