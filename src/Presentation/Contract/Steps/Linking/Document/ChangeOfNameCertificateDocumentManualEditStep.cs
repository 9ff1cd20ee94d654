/*
 * Declares the handlers that the manual change of name certificate view model binds to its Back,
 * Cancel, Help, Save for later and Submit buttons.
 */
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Steps;

namespace pribeRel.Presentation.Contract.Steps.Linking.Document
{
    public abstract class ChangeOfNameCertificateDocumentManualEditStep : StepBase<ChangeOfNameCertificateDocumentManualViewModel>
    {
        public abstract void OnBack();
        public abstract void OnCancel();
        public abstract void OnHelpClicked();
        public abstract void OnSaveForLater();
        public abstract void OnSubmit();
    }
}
