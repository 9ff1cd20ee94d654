/*
 * Passes null, or a string of at least Value characters. A non-null value that is not a string
 * fails instead of throwing.
 */
namespace pribeRel.Presentation.Contract.Constraints
{
    public class MinLengthConstraint : IConstraint
    {
        protected string ErrorMsg { get; }
        public ConstraintType Type => ConstraintType.MinLength;
        public int Value { get; }

        public MinLengthConstraint(int value, string errorMsg = "Value provided is too short")
        {
            Value = value;
            ErrorMsg = errorMsg;
        }

        public ConstraintValidationResult IsSatisfied(object value)
        {
            // With Value 3, "ab" fails and "abc" passes, while null passes whatever Value is.
            var valid = (value == null || ((value as string) != null && (value as string).Length >= Value));
            return new ConstraintValidationResult(valid, valid ? "" : ErrorMsg);
        }
    }
}
