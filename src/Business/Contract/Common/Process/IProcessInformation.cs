/*
 * Bundles what IRulesEngine needs to pick the next BusinessState: the process, the authentication
 * state, the app and device capabilities, and the upgrade link and flag.
 */
using System.Collections.Generic;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Common.Session;

namespace pribeRel.Business.Contract.Common.Process
{
    public interface IProcessInformation
    {
        IProcess CurrentProcess { get; }

        AuthenticationState AuthenticatedState { get; }

        IEnumerable<Capability> Capabilities { get; }

        ResourceLink UpgradeLink { get; }

        bool UpgradeActioned { get; }

        IEnumerable<DeviceCapability> DeviceCapabilities { get; }
    }
}
