using pribeRel.Services.Uri.Contract;

namespace pribeRel.Business.Specification.Link.Resource
{
    /// <summary>
    /// Satisfied when the current resource is an Australian visa.
    /// </summary>
    public class VisaResourceSpecification : ResourceSpecification
    {
        /// <summary>
        /// Fits .../visaDocuments/{documentId}, the resource the Australian visa link creates.
        /// </summary>
        public VisaResourceSpecification(IUriService uriService) :
            base(uriService, LinkTemplates.VisaDocuments)
        {
        }
    }
}
