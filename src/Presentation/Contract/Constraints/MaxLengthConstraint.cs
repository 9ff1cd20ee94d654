/*
 * Passes when the string is null or at most Value characters long. A non-string value throws on
 * the cast.
 */
namespace pribeRel.Presentation.Contract.Constraints
{
    public class MaxLengthConstraint : IConstraint
    {
        protected string ErrorMsg { get; }
        public ConstraintType Type => ConstraintType.MaxLength;
        public int Value { get; }

        public MaxLengthConstraint(int value, string errorMsg = "Value provided is too long")
        {
            Value = value;
            ErrorMsg = errorMsg;
        }

        public ConstraintValidationResult IsSatisfied(object value)
        {
            var str = (string)value;
            // With Value 5, "abcde" passes and "abcdef" fails.
            var valid = str == null || (str != null && str.Length <= Value);
            return new ConstraintValidationResult(valid, valid ? "" : ErrorMsg);
        }
    }
}
