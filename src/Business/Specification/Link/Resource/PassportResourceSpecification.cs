using pribeRel.Services.Uri.Contract;

namespace pribeRel.Business.Specification.Link.Resource
{
    /// <summary>
    /// Satisfied when the current resource is a passport.
    /// </summary>
    public class PassportResourceSpecification : ResourceSpecification
    {
        /// <summary>
        /// Fits .../passportDocuments/{documentId}, e.g.
        /// /api/v1/poi/123/documents/passportDocuments/456.
        /// </summary>
        public PassportResourceSpecification(IUriService uriService) :
            base(uriService, LinkTemplates.PassportDocuments)
        {
        }
    }
}
