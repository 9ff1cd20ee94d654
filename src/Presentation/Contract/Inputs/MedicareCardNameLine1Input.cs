/*
 * The first Medicare card name line, which must hold between 1 and 27 characters.
 */
namespace pribeRel.Presentation.Contract.Inputs
{
    public class MedicareCardNameLine1Input : MedicareCardNameInput
    {
        /// <summary>
        /// Passes true as the mandatory flag, so an empty first line fails validation.
        /// </summary>
        public MedicareCardNameLine1Input(string label, string placeholder, string locatorId)
            : base(label, placeholder, locatorId, true, 1, 27, InputMetaData.MedicareNameLine1)
        {
            DirectionalText = "If your name is on more than one line on your card, add a line.";
        }
    }
}
