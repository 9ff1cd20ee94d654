/*
 * Name input for birth certificate forms that keeps its mandatory flag and length bounds so it can
 * rebuild its constraint list on demand. The constructors forward the same values to NameInput and
 * also store them. SetupConstraints then replaces Constraints with a list built from IsMandatory,
 * the stored lengths and the inherited Pattern.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using pribeRel.Presentation.Contract.Constraints;

namespace pribeRel.Presentation.Contract.Inputs
{
    public class BirthCertificateNameInput : NameInput
    {
        private readonly int _minLength;
        private readonly int _maxLength;

        /// <summary>
        /// Settable after construction, but a change affects validation only once SetupConstraints
        /// runs again.
        /// </summary>
        public bool IsMandatory { get; set; }

        public BirthCertificateNameInput(string label, string locatorId, bool mandatory, int minLength, int maxLength,
            Func<string> stateProvider, InputMetaData inputMetaData = InputMetaData.Name)
            : base(label, locatorId, mandatory, minLength, maxLength, inputMetaData)
        {
            IsMandatory = mandatory;
            _minLength = minLength;
            _maxLength = maxLength;
        }

        public BirthCertificateNameInput(string label, string placeholder, string locatorId, bool mandatory, int minLength, int maxLength,
            Func<string> stateProvider, InputMetaData inputMetaData = InputMetaData.Name)
            : base(label, placeholder, locatorId, mandatory, minLength, maxLength, inputMetaData)
        {
            IsMandatory = mandatory;
            _minLength = minLength;
            _maxLength = maxLength;
        }

        /// <summary>
        /// Builds a fresh list and assigns it whole, so constraints from an earlier call are
        /// replaced, not added to.
        /// </summary>
        public void SetupConstraints()
        {
            var constraints = new List<IConstraint>();

            if (IsMandatory)
            {
                constraints.Add(new MandatoryConstraint("This field is required"));
            }

            // The length checks and the pattern check are added whether or not the field is
            // mandatory.
            constraints.Add(new MinLengthConstraint(_minLength, "This field is required"));
            constraints.Add(new MaxLengthConstraint(_maxLength, "This field is invalid"));
            constraints.Add(new RegexConstraint(new Regex(Pattern), "This field is invalid"));

            Constraints = constraints;
        }
    }
}
