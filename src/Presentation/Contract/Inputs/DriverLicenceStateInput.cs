/*
 * State input for driver licences whose metadata defaults to DriverLicenceState.
 */
namespace pribeRel.Presentation.Contract.Inputs
{
    public class DriverLicenceStateInput : StateInput
    {
        /// <summary>
        /// Unlike the name inputs, this copy constructor accepts only another
        /// DriverLicenceStateInput.
        /// </summary>
        public DriverLicenceStateInput(DriverLicenceStateInput copy, string locatorId) : base(copy,locatorId)
        {
        }
        public DriverLicenceStateInput(string label, string locatorId, InputMetaData metadata = InputMetaData.DriverLicenceState) : base(label, locatorId, metadata)
        {
        }
    }
}
