/*
 * A required choice of the number printed beside a person's name on a Medicare card, from "1" to
 * "9".
 */
using System.Collections.Generic;

namespace pribeRel.Presentation.Contract.Inputs
{
    public class MedicareCardIrnInput : MultipleChoiceInput<string>
    {
        /// <summary>
        /// The options are strings, not numbers, so a value is valid only if its text exactly
        /// matches one of them; "01" does not match "1".
        /// </summary>
        private static readonly List<string> options = new List<string>
        {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9"
        };
        /// <summary>
        /// MultipleChoiceInput's copy constructor carries over Options and Constraints.
        /// </summary>
        public MedicareCardIrnInput(MedicareCardIrnInput copy, string locatorId) : base(copy, locatorId)
        {

        }
        public MedicareCardIrnInput(
            string label,
            string placeholder,
            string locatorId,
            InputMetaData metadata = InputMetaData.MedicareCardIrn)
        : base(label, placeholder, locatorId, options, true, metadata)
        {
            DirectionalText = "Choose the number next to your name.";
        }

        public override void FromString(string value)
        {
            Value = value;
        }
    }
}
