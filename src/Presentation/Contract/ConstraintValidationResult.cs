/*
 * Immutable outcome of a constraint check: a success flag, plus the message to show when the check
 * fails.
 */
namespace pribeRel.Presentation.Contract
{
    public class ConstraintValidationResult
    {
        public bool Success { get; }
        public string ErrorMessage { get; }

        public ConstraintValidationResult(bool success, string errorMessage)
        {
            Success = success;
            ErrorMessage = errorMessage;
        }
    }
}
