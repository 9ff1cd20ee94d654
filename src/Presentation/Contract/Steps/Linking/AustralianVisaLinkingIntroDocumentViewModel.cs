/*
 * Adapts the shared linking intro screen to an Australian visa trigger document. It hands every
 * dependency unchanged to the base view model and supplies only the heading shown above the
 * proposed name.
 */
using System.Collections.Generic;
using pribeRel.Presentation.Contract.Controls;
using pribeRel.Presentation.Contract.Steps.Dashboard.Document;

namespace pribeRel.Presentation.Contract.Steps.Linking
{
    public class AustralianVisaLinkingIntroDocumentViewModel : LinkingDocumentIntroViewModel
    {
        public AustralianVisaLinkingIntroDocumentViewModel(INavigationMediator navigationMediator,
            LinkingDocumentIntroStep step, IEnumerable<IDocument> documents, NameChangeContext nameChangeContext)
            : base(navigationMediator, step, documents, nameChangeContext)
        {
            // The label uses the base class's ProposedNameTitleLocatorId, so the locator stays the
            // same across all document variants.
            ProposedNameTitle = new LabelControl("Your Australian visa name is", ProposedNameTitleLocatorId);
        }

        public override LabelControl ProposedNameTitle { get; }
    }
}
