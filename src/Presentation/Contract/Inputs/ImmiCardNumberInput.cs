/*
 * Card number field checked first by a required constraint and then by a format regex. FromString
 * stores the text unchanged.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using pribeRel.Presentation.Contract.Constraints;

namespace pribeRel.Presentation.Contract.Inputs
{
    public class ImmiCardNumberInput : TextInput
    {
        /// <summary>
        /// Exactly three ASCII letters followed by six digits, for example "ABC123456"; lowercase
        /// letters are accepted too.
        /// </summary>
        private const string ImmiCardNumberRegex = @"^[A-Za-z]{3}[0-9]{6}$";

        public ImmiCardNumberInput(string label, string locatorId, InputMetaData metaData = InputMetaData.ImmiCardNumber)
            : base(label, locatorId, metaData, true)
        {
            Constraints = new List<IConstraint>
            {
                new MandatoryConstraint("This field is required"),
                new RegexConstraint(new Regex(ImmiCardNumberRegex), "This field is invalid")
            };
        }

        public override void FromString(string value)
        {
            Value = value;
        }
    }
}
