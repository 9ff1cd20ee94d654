/*
 * Base for password fields: it sets password metadata, starts the constraint list with a single
 * mandatory rule, and takes string input as-is. Subclasses extend Constraints after this base
 * constructor has run.
 */
using pribeRel.Presentation.Contract.Constraints;
using System.Collections.Generic;

namespace pribeRel.Presentation.Contract.Inputs.Password
{
    public abstract class PasswordInput : FormInput<string>
    {
        protected const int MinLength = 10;
        protected const int MaxLength = 60;

        /// <summary>
        /// Derived from the root locator; for example, "pwd" gives "pwd.toggle".
        /// </summary>
        public string ToggleLocatorIdentifier => RootLocatorIdentifier +  ".toggle";

        protected PasswordInput
        (
            string label,
            string locatorId,
            string validationContext
        )
            : base
            (
                label,
                locatorId,
                InputMetaData.Password,
                validationContext
            )
        {
            SetupConstraints();
        }

        private void SetupConstraints()
        {
            Constraints = new List<IConstraint>
            {
                new MandatoryConstraint("This field is required")
            };
        }

        public override void FromString(string value)
        {
            // No trimming or conversion is applied to the value.
            Value = value;
        }
    }
}
