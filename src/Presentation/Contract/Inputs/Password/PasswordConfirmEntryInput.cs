/*
 * Password confirmation field that adds a match check against a given password entry on top of the
 * inherited mandatory rule, with its validation context fixed to "Confirm your password".
 */
using EnsureThat;
using pribeRel.Presentation.Contract.Constraints;
using System.Collections.Generic;
using System.Linq;

namespace pribeRel.Presentation.Contract.Inputs.Password
{
    public class PasswordConfirmEntryInput : PasswordInput
    {
        private PasswordEntryInput _passwordEntryInput { get; }

        public PasswordConfirmEntryInput
        (
            string label,
            string locatorId,
            PasswordEntryInput passwordEntryInput
        )
            :base
            (
                label, 
                locatorId, 
                "Confirm your password"
            )
        {
            EnsureArg.IsNotNull(passwordEntryInput);

            _passwordEntryInput = passwordEntryInput;

            // Must follow the assignment above, because the match constraint is built from
            // _passwordEntryInput.
            SetupConstraints();
        }

        private void SetupConstraints()
        {
            // Union keeps the base MandatoryConstraint first in the sequence and appends the match
            // rule after it.
            Constraints = Constraints.Union(
                new List<IConstraint>
                {
                    new PasswordMatchConstraint(_passwordEntryInput)
                });
        }
    }
}
