/*
 * Driver licence number input: a required text value of letters and digits whose length is bounded
 * by the caller's minimum and maximum, stored verbatim.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using pribeRel.Presentation.Contract.Constraints;

namespace pribeRel.Presentation.Contract.Inputs
{
    public class DriverLicenceDocumentNumberInput : TextInput
    {
        /// <summary>
        /// Allows ASCII letters and digits only: "AB12345" matches, while "AB 123" and "AB-123" do
        /// not. Length limits are left to the separate constraints.
        /// </summary>
        private const string DriverLicenceNumberRegex = @"^[A-Za-z0-9]*$";

        /// <summary>
        /// Sets no constraints itself and leaves them to the base copy.
        /// </summary>
        public DriverLicenceDocumentNumberInput(DriverLicenceDocumentNumberInput copy, string locatorId) : base(copy, locatorId)
        {
        }

        public DriverLicenceDocumentNumberInput(string label, string locatorId, int minLength, int maxLength,
            InputMetaData inputMetaData = InputMetaData.DriverLicenceDocumentNumber)
            : base(label, locatorId, inputMetaData, true)
        {
            Constraints = new List<IConstraint>
            {
                new MandatoryConstraint("This field is required"),
                new MinLengthConstraint(minLength, "This field is invalid"),
                new MaxLengthConstraint(maxLength, "This field is invalid"),
                new RegexConstraint(new Regex(DriverLicenceNumberRegex), "This field is invalid")
            };
        }

        public override void FromString(string value)
        {
            Value = value;
        }
    }
}
