/*
 * Email field whose constraints run in a fixed order. FormInput.IsValid stops at the first failing
 * constraint, so the required message is shown ahead of the two invalid ones.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using pribeRel.Presentation.Contract.Constraints;

namespace pribeRel.Presentation.Contract.Inputs
{
    public class EmailInput : TextInput
    {
        private const string EmailRegex = @"^[^@\s]+@[^@\s]+\.[^@\s]+$";

        public EmailInput(string label, string locatorId, int maxLength, InputMetaData metadata = InputMetaData.EmailAddress)
            : base(label, locatorId, metadata, true)
        {
            Constraints = new List<IConstraint>
            {
                new MandatoryConstraint("This field is required"),
                new MaxLengthConstraint(maxLength, "This field is invalid"),
                new RegexConstraint(new Regex(EmailRegex), "This field is invalid")
            };
        }

        public override void FromString(string value)
        {
            Value = value;
        }
    }
}
