/*
 * Given name input for citizenship certificates; every argument goes straight to NameInput, with
 * GivenName as the default metadata.
 */
namespace pribeRel.Presentation.Contract.Inputs
{
    public class CitizenshipCertificateGivenNameInput : NameInput
    {
        public CitizenshipCertificateGivenNameInput(string label, string locatorId, bool mandatory, int minLength, int maxLength,
            InputMetaData inputMetaData = InputMetaData.GivenName)
            : base(label, locatorId, mandatory, minLength, maxLength, inputMetaData)
        {
        }
    }
}
