/*
 * An immutable snapshot implementing IProcessInformation. It is filled once through the
 * constructor and is the input that IRulesEngine.FindNextState and AllStates take.
 */
using System.Collections.Generic;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Common.Session;

namespace pribeRel.Business.Contract.Common.Process
{
    public class ProcessInformation : IProcessInformation
    {
        public IProcess CurrentProcess { get; }

        public AuthenticationState AuthenticatedState { get; }

        public IEnumerable<Capability> Capabilities { get; }

        public ResourceLink UpgradeLink { get; }

        public bool UpgradeActioned { get; }

        public IEnumerable<DeviceCapability> DeviceCapabilities { get; }

        /// <summary>
        /// Arguments are stored as given, with no null checks. The collections remain the caller's
        /// references, so a later change to a list that was passed in shows through this object.
        /// </summary>
        public ProcessInformation(IProcess currentProcess, AuthenticationState authenticatedState,
            IEnumerable<Capability> capabilities, ResourceLink upgradeLink, bool upgradeActioned,
            IEnumerable<DeviceCapability> deviceCapabilities)
        {
            CurrentProcess = currentProcess;
            AuthenticatedState = authenticatedState;
            Capabilities = capabilities;
            UpgradeLink = upgradeLink;
            // A bool copied at construction, so the rules see the flag as it stood when this
            // object was built, even if Application.UpgradeActioned changes later.
            UpgradeActioned = upgradeActioned;
            DeviceCapabilities = deviceCapabilities;
        }
    }
}
