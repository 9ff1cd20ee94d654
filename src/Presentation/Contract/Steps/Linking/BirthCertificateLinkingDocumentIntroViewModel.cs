/*
 * Birth certificate variant of the linking intro screen. Construction is delegated entirely to the
 * base view model, and the only addition is the heading that introduces the proposed name.
 */
using System.Collections.Generic;
using pribeRel.Presentation.Contract.Controls;
using pribeRel.Presentation.Contract.Steps.Dashboard.Document;

namespace pribeRel.Presentation.Contract.Steps.Linking
{
    public class BirthCertificateLinkingDocumentIntroViewModel : LinkingDocumentIntroViewModel
    {
        public override LabelControl ProposedNameTitle { get; }

        public BirthCertificateLinkingDocumentIntroViewModel(INavigationMediator navigationMediator,
            LinkingDocumentIntroStep step, IEnumerable<IDocument> documents, NameChangeContext nameChangeContext)
            : base(navigationMediator, step, documents, nameChangeContext)
        {
            // Only the label text differs from the other variants. The locator comes from the
            // shared base constant, so UI lookups don't depend on the document type.
            ProposedNameTitle = new LabelControl("Your birth certificate name is", ProposedNameTitleLocatorId);
        }
    }
}
