using pribeRel.Business.Contract;
using pribeRel.Business.Specification.Capability;
using pribeRel.Business.Specification.DeviceCapability;
using pribeRel.Business.Specification.Link.Identity;
using pribeRel.Business.Specification.Link.Resource;
using pribeRel.Services.Uri.Contract;

namespace pribeRel.Business.Rules
{
    /// <inheritdoc />
    /// <summary>
    /// InProcess FVS state.
    /// 
    /// Deciding factors include:
    /// 
    /// * Has passport resource.
    /// * Has FVS capability.
    /// * Has Camera device capability.
    /// * Has FVS link.
    /// </summary>
    public class InProcessFVSStateRule : Rule
    {
        /// <inheritdoc />
        public InProcessFVSStateRule(IUriService uriService) :
            base(
                BusinessState.FacialVerification,
                new PassportResourceSpecification(uriService)
                    .And(new FvsPassportCapabilitySpecification())
                    .And(new CameraDeviceCapabilitySpecification())
                    .And(new FVSLinkSpecification(uriService))
            )
        {
        }
    }
}
