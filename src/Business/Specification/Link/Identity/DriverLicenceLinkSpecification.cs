using pribeRel.Services.Uri.Contract;

namespace pribeRel.Business.Specification.Link.Identity
{
    /// <summary>
    /// The link that submits a driver licence.
    /// </summary>
    public class DriverLicenceLinkSpecification : LinkSpecification
    {
        /// <summary>
        /// Post to driverLicenceDocuments; the verb is compared ignoring case, the target not at
        /// all.
        /// </summary>
        public DriverLicenceLinkSpecification(IUriService uriService) :
            base(uriService, LinkTemplates.DriverLicenceDocuments, "post")
        {
        }
    }
}
