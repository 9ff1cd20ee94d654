/*
 * The passport family-name field, labelled "Family name". All other settings are passed straight
 * to PassportNameInput.
 */
namespace pribeRel.Presentation.Contract.Inputs
{
    public class PassportFamilyNameInput : PassportNameInput
    {
        public PassportFamilyNameInput(string locatorId, bool mandatory, int minLength, int maxLength,
            InputMetaData inputMetaData) 
            : base ("Family name", locatorId, mandatory, minLength, maxLength, inputMetaData)
        {
        }

        /// <summary>
        /// Takes any PassportNameInput as its source, not only another family-name input.
        /// </summary>
        public PassportFamilyNameInput(PassportNameInput copy, string locatorId) : base(copy, locatorId)
        {
        }
    }
}
