/*
 * Middle name on a driver licence: a DriverLicenceNameInput that defaults to MiddleName metadata
 * and passes its required flag on as the mandatory flag.
 */
namespace pribeRel.Presentation.Contract.Inputs
{
    public class DriverLicenceMiddleNameInput : DriverLicenceNameInput
    {
        public DriverLicenceMiddleNameInput(string label, string locatorId, bool required, int minLength, int maxLength, InputMetaData inputMetaData = InputMetaData.MiddleName)
            : base(label, locatorId, required, minLength, maxLength, inputMetaData)
        {
        }

        public DriverLicenceMiddleNameInput(DriverLicenceMiddleNameInput copy, string locatorId)
            : base(copy, locatorId)
        {
        }
    }
}
