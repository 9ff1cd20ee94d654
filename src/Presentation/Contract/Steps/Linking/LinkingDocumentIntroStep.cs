/*
 * Abstract step behind the linking intro screen, typed to LinkingDocumentIntroViewModel. Each
 * concrete step must implement its five user-action handlers.
 */
namespace pribeRel.Presentation.Contract.Steps.Linking
{
    public abstract class LinkingDocumentIntroStep : StepBase<LinkingDocumentIntroViewModel>
    {
        public abstract void OnSaveForLater();

        public abstract void OnCancel();

        public abstract void OnHelp();

        public abstract void OnNameChangeCertificate();

        public abstract void OnMarriageCertificate();
    }
}
