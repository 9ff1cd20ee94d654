/*
 * The third Medicare card name line: optional, with at most 23 characters.
 */
namespace pribeRel.Presentation.Contract.Inputs
{
    public class MedicareCardNameLine3Input : MedicareCardNameInput
    {
        public MedicareCardNameLine3Input(string label, string placeholder, string locatorId)
            : base(label, placeholder, locatorId, false, 0, 23, InputMetaData.MedicareNameLine3)
        {
            // This hint repeats the maximum passed to the base constructor, so the two must be
            // changed together.
            DirectionalText = "Enter 23 characters or less.";
        }
    }
}
