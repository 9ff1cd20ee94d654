/*
 * Passes when the value is a string equal, by case-sensitive ordinal comparison, to the Value of
 * another PasswordInput. That Value is read at check time, so later edits to the first field are
 * taken into account.
 */
using System;
using pribeRel.Presentation.Contract.Inputs.Password;

namespace pribeRel.Presentation.Contract.Constraints
{
    public class PasswordMatchConstraint : IConstraint
    {
        private readonly PasswordInput _input;

        private const string ErrorMsg = "Passwords do not match";

        public ConstraintType Type => ConstraintType.Equals;

        public PasswordMatchConstraint(PasswordInput input)
        {
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public ConstraintValidationResult IsSatisfied(object value)
        {
            var valid = false;
            // Null and non-string values fail without throwing.
            if (value is string stringValue)
            {
                valid = stringValue.Equals(_input.Value);
            }

            return new ConstraintValidationResult(valid, valid ? "" : ErrorMsg);
        }
    }
}
