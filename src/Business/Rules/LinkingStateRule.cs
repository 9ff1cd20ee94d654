/*
 * Maps BusinessState.LinkingDocumentOption to the linking process link specification alone;
 * InProcessLinkingStateRule adds document resource checks to it.
 */
using pribeRel.Business.Contract;
using pribeRel.Business.Specification.Link.Linking;
using pribeRel.Services.Uri.Contract;

namespace pribeRel.Business.Rules
{
    public class LinkingStateRule : Rule
    {
        public LinkingStateRule(IUriService uriService) :
            base(
                BusinessState.LinkingDocumentOption,
                new LinkingProcessLinkSpecification(uriService)
            )
        {
        }
    }
}
