using pribeRel.Services.Uri.Contract;

namespace pribeRel.Business.Specification.Link.Resource
{
    /// <summary>
    /// Satisfied when the current resource is a Medicare card.
    /// </summary>
    public class MedicareResourceSpecification : ResourceSpecification
    {
        /// <summary>
        /// Fits .../medicareDocuments/{documentId}, the resource a Medicare card post creates.
        /// </summary>
        public MedicareResourceSpecification(IUriService uriService) :
            base(uriService, LinkTemplates.MedicareDocuments)
        {
        }
    }
}
