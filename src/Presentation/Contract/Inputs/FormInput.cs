/*
 * Base for typed form fields that holds a value, a placeholder and directional text, each raising
 * change notifications through Set. IsValid walks Constraints in order, stops at the first that
 * fails and records its message in ValidationState; if every constraint passes, the state is
 * marked valid. ResetValue puts the value back to the type's default and clears that state.
 * Subclasses fill Constraints in their constructors and implement FromString to turn text into the
 * value.
 */
using System.Collections.Generic;
using System.Linq;
using pribeRel.Presentation.Contract.Constraints;
using pribeRel.Presentation.Contract.Controls;

namespace pribeRel.Presentation.Contract.Inputs
{
    public abstract class FormInput<T> : LabelledBaseControl, IInput
    {
        private T _value;
        private string _placeholder;
        private string _directionalText;

        public virtual T Value
        {
            get => _value;
            set => Set(ref _value, value);
        }

        public string Placeholder
        {
            get => _placeholder;
            set => Set(ref _placeholder, value);
        }

        public string DirectionalText
        {
            get => _directionalText;
            set => Set(ref _directionalText, value);
        }

        /// <summary>
        /// Defaults to empty, so a field whose subclass sets no constraints is always valid.
        /// </summary>
        public IEnumerable<IConstraint> Constraints { get; protected set; } = Enumerable.Empty<IConstraint>();

        public InputMetaData MetaData { get; }

        /// <summary>
        /// Only the validationContext constructor sets this; otherwise it stays null.
        /// </summary>
        public string ValidationContext { get; }

        /// <summary>
        /// The copy constructor does not copy this, so each input starts with its own validation
        /// state.
        /// </summary>
        public InputValidationState ValidationState { get; } = new InputValidationState();

        //  Copy constructor for keeping same values but update new input to a new LocatorId
        protected FormInput(FormInput<T> copy, string locatorId) : base(copy.Label, locatorId)
        {
            // Fields are assigned directly, so copying raises no change notifications. The
            // constraint sequence is shared with the source, not rebuilt.
            _value = copy.Value;
            _placeholder = copy.Placeholder;
            _directionalText = copy.DirectionalText;
            Constraints = copy.Constraints;
            MetaData = copy.MetaData;
            ValidationContext = copy.ValidationContext;
            Visible = copy.Visible;
            Enabled = copy.Enabled;
        }

        protected FormInput(string label, string locatorId, InputMetaData metaData) : base(label, locatorId)
        {
            MetaData = metaData;
        }

        protected FormInput(string label, string placeholder, string locatorId, InputMetaData metaData) : this(label, locatorId, metaData)
        {
            _placeholder = placeholder;
        }

        protected FormInput(string label, string locatorId, InputMetaData metaData, string validationContext) : this(label, locatorId, metaData)
        {
            ValidationContext = validationContext;
        }

        /// <summary>
        /// firstResponder is passed on to SetInvalid only when a constraint fails.
        /// </summary>
        public virtual bool IsValid(bool firstResponder)
        {
            foreach (var constraint in Constraints)
            {
                var result = constraint.IsSatisfied(Value);
                if (!result.Success)
                {
                    ValidationState.SetInvalid(result.ErrorMessage, firstResponder);
                    return false;
                }
            }

            ValidationState.SetValid();
            return true;
        }

        public virtual bool IsValid()
        {
            return IsValid(false);
        }

        public abstract void FromString(string value);

        /// <summary>
        /// default(T) is null for string values.
        /// </summary>
        public virtual void ResetValue()
        {
            Value = default(T);
            ValidationState.Clear();
        }
    }
}
