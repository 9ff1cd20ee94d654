/*
 * The second Medicare card name line: optional, with at most 25 characters.
 */
namespace pribeRel.Presentation.Contract.Inputs
{
    public class MedicareCardNameLine2Input : MedicareCardNameInput
    {
        public MedicareCardNameLine2Input(string label, string placeholder, string locatorId)
            : base(label, placeholder, locatorId, false, 0, 25, InputMetaData.MedicareNameLine2)
        {
            // This hint repeats the maximum passed to the base constructor, so the two must be
            // changed together.
            DirectionalText = "Enter 25 characters or less.";
        }
    }
}
