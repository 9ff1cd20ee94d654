/*
 * Driver licence name input whose label is fixed to "Family name"; the caller supplies the
 * remaining settings, which go to the base unchanged.
 */
namespace pribeRel.Presentation.Contract.Inputs
{
    public class DriverLicenceFamilyNameInput : DriverLicenceNameInput
    {
        public DriverLicenceFamilyNameInput(string locatorId, bool mandatory, int minLength, int maxLength, InputMetaData inputMetaData)
            : base("Family name", locatorId, mandatory, minLength, maxLength, inputMetaData)
        {
        }

        /// <summary>
        /// The source may be any DriverLicenceNameInput, such as a given name input, passed to the
        /// base with a new locator id.
        /// </summary>
        public DriverLicenceFamilyNameInput(DriverLicenceNameInput copy, string locatorId)
            : base(copy, locatorId)
        {
        }
    }
}
