/*
 * Sets up the linking intro screen for a citizenship certificate trigger document. All
 * dependencies pass straight through to the base view model, and the class contributes only its
 * own proposed-name heading.
 */
using System.Collections.Generic;
using pribeRel.Presentation.Contract.Controls;
using pribeRel.Presentation.Contract.Steps.Dashboard.Document;

namespace pribeRel.Presentation.Contract.Steps.Linking
{
    public class CitizenshipCertificateLinkingDocumentIntroViewModel : LinkingDocumentIntroViewModel
    {
        public CitizenshipCertificateLinkingDocumentIntroViewModel(INavigationMediator navigationMediator,
            LinkingDocumentIntroStep step, IEnumerable<IDocument> documents, NameChangeContext nameChangeContext)
            : base(navigationMediator, step, documents, nameChangeContext)
        {
            // The heading text is the only variant-specific value. Its locator id is inherited
            // from the base class and is shared by every linking intro view model.
            ProposedNameTitle = new LabelControl("Your citizenship certificate name is", ProposedNameTitleLocatorId);
        }

        public override LabelControl ProposedNameTitle { get; }
    }
}
