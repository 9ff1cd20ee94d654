/*
 * Driver licence name input whose label is fixed to "First name"; the caller supplies the
 * remaining settings, which go to the base unchanged.
 */
namespace pribeRel.Presentation.Contract.Inputs
{
    public class DriverLicenceGivenNameInput : DriverLicenceNameInput
    {
        public DriverLicenceGivenNameInput(string locatorId, bool mandatory, int minLength, int maxLength, InputMetaData inputMetaData)
            : base("First name", locatorId, mandatory, minLength, maxLength, inputMetaData)
        {
        }

        /// <summary>
        /// The source may be any DriverLicenceNameInput, such as a family name input, passed to the
        /// base with a new locator id.
        /// </summary>
        public DriverLicenceGivenNameInput(DriverLicenceNameInput copy, string locatorId)
            : base(copy, locatorId)
        {
        }
    }
}
