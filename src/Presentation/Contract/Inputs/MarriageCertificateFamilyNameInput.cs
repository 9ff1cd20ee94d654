/*
 * Family name field for a marriage certificate whose length limit depends on the state returned by
 * a provider delegate. SetupConstraints reads the state once while building the constraints, so a
 * later state change only takes effect after SetupConstraints is called again. Reading Value turns
 * typographic apostrophes into plain ones, so validation and callers see the normalised text.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using pribeRel.Presentation.Contract.Constraints;

namespace pribeRel.Presentation.Contract.Inputs
{
    public class MarriageCertificateFamilyNameInput : TextInput
    {
        /// <summary>
        /// No leading space is allowed. After that, letters, digits, spaces, apostrophes and
        /// hyphens are accepted, including trailing spaces.
        /// </summary>
        private const string Pattern = @"^(?! )[A-Za-z0-9 '-]*$";
        private const string RequiredFieldMessage = "This field is required";
        private const string ErrorMessage = "This field is invalid";

        private readonly bool _mandatory;
        private readonly int _minLength;
        private readonly int _maxLength;
        private readonly Func<string> _stateProvider;

        public override string Value
        {
            get { return base.Value?.Replace("’", "'"); }
            set { base.Value = value; }
        }

        /// <summary>
        /// 80 when the state is "VIC", otherwise the constructor's maxLength; the provider is
        /// called each time this is read.
        /// </summary>
        private int MaxLength => _stateProvider() == StatesEnum.VIC.ToString() ? 80 : _maxLength;

        public MarriageCertificateFamilyNameInput(string label, string locatorId, bool mandatory, int minLength, int maxLength,
            Func<string> stateProvider, InputMetaData metadata = InputMetaData.FamilyName)
            : base(label, locatorId, metadata, true)
        {
            _mandatory = mandatory;
            _minLength = minLength;
            _maxLength = maxLength;
            _stateProvider = stateProvider;
            SetupConstraints();
        }

        public void SetupConstraints()
        {
            var constraints = new List<IConstraint>();

            if (_mandatory)
            {
                constraints.Add(new MandatoryConstraint(RequiredFieldMessage));
            }

            // Added even when the field is not mandatory, and a value that is too short reports
            // the required message.
            constraints.Add(new MinLengthConstraint(_minLength, RequiredFieldMessage));
            constraints.Add(new MaxLengthConstraint(MaxLength, ErrorMessage));
            constraints.Add(new RegexConstraint(new Regex(Pattern), ErrorMessage));

            Constraints = constraints;
        }

        public override void FromString(string value)
        {
            Value = value;
        }
    }
}
