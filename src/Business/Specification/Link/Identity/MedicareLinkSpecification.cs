using pribeRel.Services.Uri.Contract;

namespace pribeRel.Business.Specification.Link.Identity
{
    /// <summary>
    /// The link that submits a Medicare card.
    /// </summary>
    public class MedicareLinkSpecification : LinkSpecification
    {
        /// <summary>
        /// Post to medicareDocuments; the link's target is not checked because none is passed.
        /// </summary>
        public MedicareLinkSpecification(IUriService uriService) :
            base(uriService, LinkTemplates.MedicareDocuments, "post")
        {
        }
    }
}
