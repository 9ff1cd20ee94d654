/*
 * A required passport number text field, validated against a pattern of one or two letters
 * followed by exactly seven digits.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using pribeRel.Presentation.Contract.Constraints;

namespace pribeRel.Presentation.Contract.Inputs
{
    public class PassportDocumentNumberInput : TextInput
    {
        /// <summary>
        /// Holds the constraints as a list; Constraints receives a separate array built from it.
        /// </summary>
        protected IEnumerable<IConstraint> ConstraintList;
        private readonly string _passportNumberRegex;

        public PassportDocumentNumberInput(PassportDocumentNumberInput copy, string locatorId) : base(copy, locatorId)
        {
        }

        public PassportDocumentNumberInput(string label, string locatorId,
            InputMetaData inputMetaData = InputMetaData.PassportDocumentNumber)
            : base(label, locatorId, inputMetaData, true)
        {
            // "PA1234567" passes; "P12345678" fails, because after one letter exactly seven digits
            // must end the string.
            _passportNumberRegex = @"^[A-Za-z]{1,2}[0-9]{7}$";

            ConstraintList = new List<IConstraint>
            {
                new MandatoryConstraint("This field is required"),
                new RegexConstraint(new Regex(_passportNumberRegex), "This field is invalid")
            };

            // ToArray takes a snapshot, so changes made to ConstraintList after this line are not
            // seen by Constraints.
            Constraints = ConstraintList.ToArray();
        }

        public override void FromString(string value)
        {
            Value = value;
        }
    }
}
