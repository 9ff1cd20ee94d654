/*
 * Name input for driver licences; both constructors, the full one and the copy, only forward to
 * the matching NameInput constructors.
 */
namespace pribeRel.Presentation.Contract.Inputs
{
    public class DriverLicenceNameInput : NameInput
    {
        public DriverLicenceNameInput(string label, string locatorId, bool mandatory, int minLength, int maxLength, InputMetaData inputMetaData)
            : base(label, locatorId, mandatory, minLength, maxLength, inputMetaData)
        {
        }

        public DriverLicenceNameInput(DriverLicenceNameInput copy, string locatorId)
            : base(copy, locatorId)
        {
        }
    }
}
