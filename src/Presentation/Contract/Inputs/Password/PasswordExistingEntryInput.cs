/*
 * Field for an existing password that keeps only the inherited mandatory rule and applies no
 * length or character checks.
 */
namespace pribeRel.Presentation.Contract.Inputs.Password
{
    public class PasswordExistingEntryInput : PasswordInput
    {
        public PasswordExistingEntryInput
        (
            string label,
            string locatorId,
            string validationContext
        )
            : base
            (
                label,
                locatorId,
                validationContext
            )
        {

        }
    }
}
