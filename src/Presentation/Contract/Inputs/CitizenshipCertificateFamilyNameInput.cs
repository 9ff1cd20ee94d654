/*
 * Family name input for citizenship certificates; it passes every argument unchanged to NameInput
 * and adds no behaviour.
 */
namespace pribeRel.Presentation.Contract.Inputs
{
    public class CitizenshipCertificateFamilyNameInput : NameInput
    {
        public CitizenshipCertificateFamilyNameInput(string label, string locatorId, bool mandatory, int minLength, int maxLength,
            InputMetaData inputMetaData = InputMetaData.FamilyName)
            : base(label, locatorId, mandatory, minLength, maxLength, inputMetaData)
        {
        }
    }
}
