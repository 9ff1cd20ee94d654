/*
 * Document id input for citizenship certificates: a required value of ASCII letters and digits
 * only, stored as given.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using pribeRel.Presentation.Contract.Constraints;

namespace pribeRel.Presentation.Contract.Inputs
{
    public class CitizenshipCertificateDocumentIdInput : TextInput
    {
        /// <summary>
        /// Slashes are not allowed, unlike in the registration number inputs: "AB123" matches and
        /// "AB/123" does not. An empty string matches, which leaves blank entries to
        /// MandatoryConstraint.
        /// </summary>
        private const string DocumentIdRegex = @"^[A-Za-z0-9]*$";

        public CitizenshipCertificateDocumentIdInput(string label, string locatorId, InputMetaData metaData = InputMetaData.DocumentId)
            : base(label, locatorId, metaData, true)
        {
            Constraints = new List<IConstraint>
            {
                new MandatoryConstraint("This field is required"),
                new RegexConstraint(new Regex(DocumentIdRegex), "This field is invalid")
            };
        }

        public override void FromString(string value)
        {
            Value = value;
        }
    }
}
