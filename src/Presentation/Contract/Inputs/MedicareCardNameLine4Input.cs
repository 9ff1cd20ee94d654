/*
 * The fourth Medicare card name line: optional, with at most 21 characters.
 */
namespace pribeRel.Presentation.Contract.Inputs
{
    public class MedicareCardNameLine4Input : MedicareCardNameInput
    {
        public MedicareCardNameLine4Input(string label, string placeholder, string locatorId)
            : base(label, placeholder, locatorId, false, 0, 21, InputMetaData.MedicareNameLine4)
        {
            // This hint repeats the maximum passed to the base constructor, so the two must be
            // changed together.
            DirectionalText = "Enter 21 characters or less.";
        }
    }
}
