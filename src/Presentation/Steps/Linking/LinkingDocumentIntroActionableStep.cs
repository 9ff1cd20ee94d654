/*
 * Linking intro screen that is given the user's documents and lets them pick which certificate
 * proves a name change. LinkingDocumentIntroViewModelCreator chooses the concrete view model from
 * the context's trigger document, and the button handlers forward to LinkingState.
 */
using System.Collections.Generic;
using pribeRel.Presentation.Contract.Steps.Dashboard.Document;
using pribeRel.Presentation.Contract.Steps.Linking;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.States.Linking;

namespace pribeRel.Presentation.Steps.Linking
{
    public class LinkingDocumentIntroActionableStep : LinkingDocumentIntroStep, IActionableStep<LinkingState>
    {
        public LinkingState State { get; }

        public LinkingDocumentIntroActionableStep (LinkingState state, INavigationMediator navigationMediator, IEnumerable<IDocument> documents, NameChangeContext nameChangeContext)
        {
            // Throws ArgumentException for a trigger document the creator does not handle, so
            // construction fails before State is set.
            StepViewModel = LinkingDocumentIntroViewModelCreator.CreateLinkingViewModel(navigationMediator, this, documents, nameChangeContext);
            State = state;
        }

        public override void OnCancel()
        {
            State.OnCancel();
        }

        public override void OnSaveForLater()
        {
            State.OnSaveForLater();
        }
        
        public override void OnHelp()
        {
            State.OnHelp();
        }

        public override void OnNameChangeCertificate()
        {
            // The context is read back from the view model, because this step keeps no field of
            // its own for it.
            State.OnNameChangeCertificate(StepViewModel.NameChangeContext);
        }

        public override void OnMarriageCertificate()
        {
            State.OnMarriageCertificate(StepViewModel.NameChangeContext);
        }
    }
}
