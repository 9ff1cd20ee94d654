/*
 * Abstract step behind the manual citizenship certificate form; subclasses implement its back,
 * submit and help actions.
 */
namespace pribeRel.Presentation.Contract.Steps.CitizenshipCertificate
{
    public abstract class CitizenshipCertificateDocumentManualEditStep : StepBase<CitizenshipCertificateDocumentManualViewModel>
    {
        public abstract void OnBack();
        public abstract void OnSubmit();
        public abstract void OnHelp();
    }
}
