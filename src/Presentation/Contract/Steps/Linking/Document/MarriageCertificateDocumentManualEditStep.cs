/*
 * Declares the handlers that the manual marriage certificate view model binds to its Submit,
 * Cancel, Back, Help and Save for later buttons.
 */
namespace pribeRel.Presentation.Contract.Steps.Linking.Document
{
    public abstract class MarriageCertificateDocumentManualEditStep : StepBase<MarriageCertificateDocumentManualViewModel>
    {
        public abstract void OnSubmit();
        public abstract void OnCancel();
        public abstract void OnBack();
        public abstract void OnHelp();
        public abstract void OnSaveForLater();
    }
}
