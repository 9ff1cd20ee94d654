/*
 * A required choice of Medicare card type, whose options come from MedicareCardType.All.
 */
using pribeRel.Presentation.Contract.Constraints;

namespace pribeRel.Presentation.Contract.Inputs
{
    public class MedicareCardTypeInput : MultipleChoiceInput<string>
    {
        public MedicareCardTypeInput(MedicareCardTypeInput copy, string locatorId) : base(copy, locatorId)
        {

        }
        /// <summary>
        /// MedicareCardExpiryDateInput compares its card type string exactly against "Yellow",
        /// "Blue" and "Green", so a provider fed from this field only brings in expiry rules for
        /// values spelled that way.
        /// </summary>
        public MedicareCardTypeInput(
                    string label,
                    string placeholder,
                    string locatorId,
                    InputMetaData metadata = InputMetaData.MedicareCardType)
        : base(label, placeholder, locatorId, MedicareCardType.All, true, metadata)
        {
        }

        public override void FromString(string value)
        {
            Value = value;
        }
    }
}
