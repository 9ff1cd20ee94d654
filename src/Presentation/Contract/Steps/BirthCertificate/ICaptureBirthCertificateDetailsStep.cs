/*
 * Step contract with back, browse and submit handlers.
 */
namespace pribeRel.Presentation.Contract.Steps.BirthCertificate
{
    public interface ICaptureBirthCertificateDetailsStep : IStep
    {
        void OnBack();
        void OnBrowseClicked();
        void OnSubmit();
    }
}
