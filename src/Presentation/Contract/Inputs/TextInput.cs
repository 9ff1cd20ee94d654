/*
 * Base for string form inputs that can trim surrounding whitespace from Value before validating.
 * Both IsValid overloads trim first when trimming is enabled and Value is non-null, then defer to
 * FormInput. Validation therefore sees the trimmed text, and the trimmed text is what stays in
 * Value.
 */
using System;
using pribeRel.Presentation.Contract.Constraints;

namespace pribeRel.Presentation.Contract.Inputs
{
    public abstract class TextInput : FormInput<String>
    {
        internal bool TrimLeadingAndTrailingSpaces { get; }

        //  Copy constructor for keeping same values but update new TextInput to a new LocatorId
        protected TextInput(TextInput copy, string locatorId) : base(copy, locatorId)
        {
            // Only the trim setting is copied here; the other values come through the base copy
            // constructor.
            TrimLeadingAndTrailingSpaces = copy.TrimLeadingAndTrailingSpaces;
        }

        protected TextInput(string label, string placeholder, string locatorId, InputMetaData metadata, bool trimLeadingAndTrailingSpaces = true) : base(label, placeholder, locatorId, metadata)
        {
            TrimLeadingAndTrailingSpaces = trimLeadingAndTrailingSpaces;
        }

        protected TextInput(string label, string locatorId, InputMetaData metadata, bool trimLeadingAndTrailingSpaces = true) : base(label,locatorId,metadata)
        {
            TrimLeadingAndTrailingSpaces = trimLeadingAndTrailingSpaces;
        }

        public override bool IsValid(bool firstResponder)
        {
            if (Value != null && TrimLeadingAndTrailingSpaces)
            {
                // Writes back to Value, so "  abc " becomes "abc" permanently, not only for this
                // check.
                Value = Value.Trim();
            }
            return base.IsValid(firstResponder);
        }

        public override bool IsValid()
        {
            if (Value != null && TrimLeadingAndTrailingSpaces)
            {
                // Same write-back as the overload above, so either validation path leaves Value
                // trimmed.
                Value = Value.Trim();
            }
            return base.IsValid();
        }
    }
}
