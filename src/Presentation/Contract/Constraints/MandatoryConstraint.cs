/*
 * Fails on a null or empty string and reports the configurable message. Whitespace-only text
 * passes, and a non-string value throws on the cast.
 */
namespace pribeRel.Presentation.Contract.Constraints
{
    public class MandatoryConstraint : IConstraint
    {
        protected string ErrorMsg { get; }
        public ConstraintType Type => ConstraintType.MinLength;

        public MandatoryConstraint(string errorMsg = "This field is required")
        {
            ErrorMsg = errorMsg;
        }

        public ConstraintValidationResult IsSatisfied(object value)
        {
            var valid = !string.IsNullOrEmpty((string)value);
            return new ConstraintValidationResult(valid, valid ? "" : ErrorMsg);
        }
    }
}
