/*
 * Action subtypes for the birth certificate step: submit, back and help.
 */
namespace pribeRel.Presentation.Contract.Steps.BirthCertificate
{
    public enum CaptureBirthCertificateDetailsAction
    {
        Submit,
        Back,
        Help
    }
}
