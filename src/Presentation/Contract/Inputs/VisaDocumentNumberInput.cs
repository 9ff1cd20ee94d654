/*
 * Document-number field that trims input and requires a value of 1 to 14 ASCII letters or digits,
 * reporting "required" and "invalid" messages.
 */
using pribeRel.Presentation.Contract.Constraints;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace pribeRel.Presentation.Contract.Inputs
{
    public class VisaDocumentNumberInput: TextInput
    {
        protected IEnumerable<IConstraint> ConstraintList;
        private const string VisaNumberRegex = @"^[A-Za-z0-9]{1,14}$";

        public VisaDocumentNumberInput
        (
            string label,
            string locatorId,
            InputMetaData inputMetaData = InputMetaData.VisaDocumentNumber
        ): 
        base
        (
            label,
            locatorId,
            inputMetaData,
            true
        )
        {
            ConstraintList = new List<IConstraint>
            {
                new MandatoryConstraint("This field is required"),
                new RegexConstraint(new Regex(VisaNumberRegex), "This field is invalid")
            };
            // Constraints is replaced outright by an array copy, so it holds only these two rules,
            // and later changes to ConstraintList are not reflected.
            Constraints = ConstraintList.ToArray();
        }

        /// <summary>
        /// Stores the string as-is; any trimming happens at validation.
        /// </summary>
        public override void FromString(string value)
        {
            Value = value;
        }
    }
}
