/*
 * Specification satisfied only when the process information lists the camera among its device
 * capabilities.
 */
using System.Linq;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Business.Contract.Common.Specification;

namespace pribeRel.Business.Specification.DeviceCapability
{
    using pribeRel.Business.Contract.Common.Application;

    /// <summary>
    /// Satisfied when the device has a camera.
    /// </summary>
    public class CameraDeviceCapabilitySpecification : Specification<IProcessInformation>
    {
        /// <inheritdoc />
        public override bool IsSatisfiedBy(IProcessInformation candidate)
        {
            // A null device capability list yields false rather than an exception, so an
            // unreported capability set means no camera.
            return candidate.DeviceCapabilities != null && candidate.DeviceCapabilities.Contains(DeviceCapability.Camera);
        }
    }
}
