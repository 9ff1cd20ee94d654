/*
 * Maps BusinessState.DriverLicence to the driver licence link specification alone, with no
 * capability check in front of it.
 */
using pribeRel.Business.Contract;
using pribeRel.Business.Specification.Link.Identity;
using pribeRel.Services.Uri.Contract;

namespace pribeRel.Business.Rules
{
    public class DriverLicenceStateRule : Rule
    {
        public DriverLicenceStateRule(IUriService uriService) :
            base(
                BusinessState.DriverLicence,
                new DriverLicenceLinkSpecification(uriService)
            )
        {
        }
    }
}
