using pribeRel.Services.Uri.Contract;

namespace pribeRel.Business.Specification.Link.Resource
{
    /// <summary>
    /// Satisfied when the current resource is a driver licence.
    /// </summary>
    public class DriverLicenceResourceSpecification : ResourceSpecification
    {
        /// <summary>
        /// Fits .../driverLicenceDocuments/{documentId}, the resource a driver licence post
        /// creates.
        /// </summary>
        public DriverLicenceResourceSpecification(IUriService uriService) :
            base(uriService, LinkTemplates.DriverLicenceDocuments)
        {
        }
    }
}
