/*
 * A required Medicare card number of exactly ten digits, built on TextInput with a mandatory rule,
 * equal minimum and maximum lengths, and a digits-only pattern.
 */
using pribeRel.Presentation.Contract.Constraints;
using System.Text.RegularExpressions;

namespace pribeRel.Presentation.Contract.Inputs
{
    public class MedicareCardNumberInput : TextInput
    {
        private const int MedicareCardNumberLength = 10;
        /// <summary>
        /// Anchored at both ends, so "1234 567890" fails on the space and a nine-digit number fails
        /// even before the length rules are counted.
        /// </summary>
        private static readonly Regex MedicareCardNumberRegex = new Regex("^[0-9]{10}$");

        public MedicareCardNumberInput(MedicareCardNumberInput copy, string locatorId) : base(copy, locatorId)
        {

        }
        public MedicareCardNumberInput(
            string label,
            string placeholder,
            string locatorId,
            InputMetaData metadata = InputMetaData.MedicareCardNumber)
        : base(label, placeholder, locatorId, metadata, true)
        {
            DirectionalText = "Enter 10 numbers.";
            // The length rules and the regex overlap on purpose-neutral ground: all three report
            // "This field is invalid", so a wrong length and wrong characters show the same
            // message.
            Constraints = new IConstraint[]
            {
                new MandatoryConstraint("This field is required"),
                new MinLengthConstraint(MedicareCardNumberLength, "This field is invalid"),
                new MaxLengthConstraint(MedicareCardNumberLength, "This field is invalid"),
                new RegexConstraint(MedicareCardNumberRegex, "This field is invalid")
            };
        }

        public override void FromString(string value)
        {
            Value = value;
        }
    }
}
