/*
 * A general person-name text field. Each constructor passes the mandatory flag and the length
 * limits to SetupConstraints, which adds a mandatory rule when requested, then minimum length,
 * maximum length and a regex built from the virtual Pattern. Subclasses change only Pattern to
 * alter the accepted characters.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using pribeRel.Presentation.Contract.Constraints;
using EnsureThat;

namespace pribeRel.Presentation.Contract.Inputs
{
    public class NameInput : TextInput
    {
        /// <summary>
        /// Allows letters, spaces, periods, commas, apostrophes and hyphens; it forbids a leading
        /// space and a trailing space, period or hyphen. "St. John" passes, "Smith-" and "Smith."
        /// fail, and digits are never accepted.
        /// </summary>
        protected virtual string Pattern => @"^(?! )[A-Za-z .,'-]*(?<![ .-])$";

        public override string Value
        {
            // Reads swap the typographic right single quote for a straight apostrophe, which the
            // pattern accepts.
            get { return base.Value?.Replace("’", "'"); }
            set { base.Value = value; }
        }

        public NameInput(NameInput copy, string locatorId) : base(copy, locatorId)
        {
        }

        public NameInput(string label, 
            string placeholder, 
            string locatorId,
            bool mandatory, 
            int minLength,
            int maxLength,
            InputMetaData inputMetaData = InputMetaData.Name)
            : base(label, placeholder, locatorId, inputMetaData, true)
        {
            // SetupConstraints calls the virtual Pattern, so the most-derived override is used
            // even though the subclass constructor has not run yet. The override must therefore
            // not depend on subclass fields.
            SetupConstraints(mandatory, minLength, maxLength);
        }

        public NameInput(string label,
            string locatorId,
            bool mandatory,
            int minLength,
            int maxLength,
            InputMetaData inputMetaData = InputMetaData.Name)
            : base(label, locatorId, inputMetaData, true)
        {
            SetupConstraints(mandatory, minLength, maxLength);
        }

        public override void FromString(string value)
        {
            Value = value;
        }

        private void SetupConstraints(bool mandatory, int minLength, int maxLength)
        {
            var constraints = new List<IConstraint>();

            if (mandatory)
            {
                constraints.Add(new MandatoryConstraint("This field is required"));
            }

            // Too short is reported with the "required" message; a minimum of 0 lets an empty
            // value pass this rule.
            constraints.Add(new MinLengthConstraint(minLength, "This field is required"));
            constraints.Add(new MaxLengthConstraint(maxLength, "This field is invalid"));
            constraints.Add(new RegexConstraint(new Regex(Pattern), "This field is invalid"));

            Constraints = constraints;
        }
    }
}
