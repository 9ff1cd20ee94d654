/*
 * Registration number input for change of name certificates: a required text value limited to
 * letters, digits and slashes, kept verbatim.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using pribeRel.Presentation.Contract.Constraints;

namespace pribeRel.Presentation.Contract.Inputs
{
    public class ChangeOfNameCertificateRegistrationNumberInput : TextInput
    {
        private const string RegistrationNumberRegex = @"^[A-Za-z0-9/]*$";

        public ChangeOfNameCertificateRegistrationNumberInput(string label, string locatorId, Func<string> stateProvider,
            InputMetaData metadata = InputMetaData.RegistrationNumber)
            : base(label, locatorId, metadata, true)
        {
            // The regex admits an empty string, so only MandatoryConstraint rejects a blank entry.
            Constraints = new List<IConstraint>
            {
                new MandatoryConstraint("This field is required"),
                new RegexConstraint(new Regex(RegistrationNumberRegex), "This field is invalid")
            };
        }

        public override void FromString(string value)
        {
            Value = value;
        }

        /// <summary>
        /// Raises a Label change notification only; the constraints are not rebuilt here.
        /// </summary>
        public void StateChanged()
        {
            RaisePropertyChanged(nameof(Label));
        }
    }
}
