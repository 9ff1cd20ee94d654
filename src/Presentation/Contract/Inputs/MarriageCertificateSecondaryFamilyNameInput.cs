/*
 * Second family name field for a marriage certificate that always gets the required and
 * minimum-length-1 constraints. Its maximum is 80 characters for "VIC" and 50 otherwise. The
 * maximum is fixed when SetupConstraints runs, first in the constructor, so SetupConstraints must
 * be rerun after the state changes. Typographic apostrophes in Value are read back as plain ones
 * before validation.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using pribeRel.Presentation.Contract.Constraints;

namespace pribeRel.Presentation.Contract.Inputs
{
    public class MarriageCertificateSecondaryFamilyNameInput : TextInput
    {
        /// <summary>
        /// Disallows only a leading space; trailing spaces and digits are accepted.
        /// </summary>
        private const string Pattern = @"^(?! )[A-Za-z0-9 '-]*$";
        private const string RequiredFieldMessage = "This field is required";
        private const string ErrorMessage = "This field is invalid";

        private readonly Func<string> _stateProvider;

        public override string Value
        {
            get { return base.Value?.Replace("’", "'"); }
            set { base.Value = value; }
        }

        private int MaxLength => _stateProvider() == StatesEnum.VIC.ToString() ? 80 : 50;

        public MarriageCertificateSecondaryFamilyNameInput(string label, string locatorId, Func<string> stateProvider)
            : base(label, locatorId, InputMetaData.FamilyName, true)
        {
            _stateProvider = stateProvider;
            SetupConstraints();
        }

        public void SetupConstraints()
        {
            Constraints = new List<IConstraint>
            {
                new MandatoryConstraint(RequiredFieldMessage),
                new MinLengthConstraint(1, RequiredFieldMessage),
                new MaxLengthConstraint(MaxLength, ErrorMessage),
                new RegexConstraint(new Regex(Pattern), ErrorMessage)
            };
        }

        public override void FromString(string value)
        {
            Value = value;
        }
    }
}
