/*
 * Labelled control holding a value of any type, which raises a change notification when set. The
 * constructor stores the value directly and sets Enabled, which is true by default.
 */
using pribeRel.Presentation.Contract.Controls;

namespace pribeRel.Presentation.Contract.Steps
{
    public class StepSectionControl<T> : LabelledBaseControl
    {
        private T _value;

        public T Value
        {
            get => _value;
            set => Set(ref _value, value);
        }

        public StepSectionControl(T value, string label, string locatorId, bool enabled = true) : base(label, locatorId)
        {
            _value = value;
            Enabled = enabled;
        }
    }
}
