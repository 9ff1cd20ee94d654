using pribeRel.Services.Uri.Contract;

namespace pribeRel.Business.Specification.Link.Resource
{
    /// <summary>
    /// Satisfied when the current resource is an ImmiCard.
    /// </summary>
    public class ImmiCardResourceSpecification : ResourceSpecification
    {
        /// <summary>
        /// Fits .../immigrationCardDocuments/{documentId}, the same segment the ImmiCard link uses.
        /// </summary>
        public ImmiCardResourceSpecification(IUriService uriService) :
            base(uriService, LinkTemplates.ImmiCardDocuments)
        {
        }
    }
}
