/*
 * Passes only when the value equals the boolean given at construction, returning ErrorMsg on a
 * mismatch and an empty message on success.
 */
namespace pribeRel.Presentation.Contract.Constraints
{
    public class BooleanValueConstraint : IConstraint
    {
        public ConstraintType Type { get => ConstraintType.Equals; }
        protected string ErrorMsg { get; }

        private bool ValueToBe { get; }

        public BooleanValueConstraint(bool valueToBe, string errorMsg = "This field is invalid")
        {
            ErrorMsg = errorMsg;
            ValueToBe = valueToBe;
        }

        public ConstraintValidationResult IsSatisfied(object value)
        {
            // The value is cast to bool, so a null or non-bool value throws here instead of
            // producing a failed result.
            var result = (bool)value == ValueToBe;

            return new ConstraintValidationResult(result, result ? "" : ErrorMsg);
        }
    }
}
