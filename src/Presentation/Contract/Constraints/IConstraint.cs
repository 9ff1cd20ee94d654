/*
 * Validation rule contract: an implementation returns a validity flag and a message, which is
 * empty when the value is valid.
 */
namespace pribeRel.Presentation.Contract.Constraints
{
    public interface IConstraint
    {
        ConstraintType Type { get; }

        ConstraintValidationResult IsSatisfied(object value);
    }
}
