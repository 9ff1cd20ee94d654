using pribeRel.Services.Uri.Contract;

namespace pribeRel.Business.Specification.Link.Linking
{
    /// <summary>
    /// The link to the name linking process a document started.
    /// </summary>
    public class LinkingProcessLinkSpecification : LinkSpecification
    {
        /// <summary>
        /// A get on this URL; a delete link on the same URL cancels the linking and does not match.
        /// </summary>
        public LinkingProcessLinkSpecification(IUriService uriService) :
            base(uriService, LinkTemplates.LinkingProcess, "get")
        {
        }
    }
}
