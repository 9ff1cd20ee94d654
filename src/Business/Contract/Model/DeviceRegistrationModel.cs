/*
 * Immutable pairing of a user identity with the IDevice being registered for it; neither value is
 * checked.
 */
using pribeRel.Business.Contract.Common.Application;

namespace pribeRel.Business.Contract.Model
{
    public class DeviceRegistrationModel
    {
        public string UserIdentity { get; }

        public IDevice Device { get; }

        public DeviceRegistrationModel(string userIdentity, IDevice device)
        {
            UserIdentity = userIdentity;
            Device = device;
        }
    }
}
