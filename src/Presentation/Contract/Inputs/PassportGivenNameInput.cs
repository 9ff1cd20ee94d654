/*
 * The passport given-name field, labelled "Given name/s". All other settings are passed straight
 * to PassportNameInput.
 */
namespace pribeRel.Presentation.Contract.Inputs
{
    public class PassportGivenNameInput : PassportNameInput
    {
        public PassportGivenNameInput(string locatorId, bool mandatory, int minLength, int maxLength,
            InputMetaData inputMetaData)
            : base("Given name/s", locatorId, mandatory, minLength, maxLength, inputMetaData)
        {
        }

        /// <summary>
        /// Takes any PassportNameInput as its source, not only another given-name input.
        /// </summary>
        public PassportGivenNameInput(PassportNameInput copy, string locatorId) : base(copy, locatorId)
        {
        }
    }
}
