using System.Collections.Generic;
using System.Linq;
using pribeRel.Business.Component;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Business.Contract.Common.Session;
using pribeRel.Business.Contract.Model;
using pribeRel.Services.Cache.Contract;

namespace pribeRel.Business
{
    /// <summary>
    /// The running app: its meta data, the device it runs on, the current session and what the configuration
    /// from the server (see <see cref="VersionComponent"/>) allows: the capabilities and the upgrade link.
    /// It is also the process information the rules and link specifications read.
    /// </summary>
    public class Application : IApplication, IProcessInformation
    {
        private readonly ICacheProvider<VersionResponseModel> _configurationCache;

        public Application(IApplicationMetaData applicationMetaData, IDevice device, ISession currentSession,
            ICacheProvider<VersionResponseModel> configurationCache)
        {
            ApplicationMetaData = applicationMetaData;
            Device = device;
            CurrentSession = currentSession;
            _configurationCache = configurationCache;
        }

        public IApplicationMetaData ApplicationMetaData { get; }

        public IDevice Device { get; }

        public ISession CurrentSession { get; }

        /// <summary>
        /// Before the first configuration (or when it has none), this is an empty sequence rather
        /// than null.
        /// </summary>
        public IEnumerable<Capability> Capabilities => Configuration?.Capabilities ?? Enumerable.Empty<Capability>();

        /// <summary>
        /// The first link targeting the upgrade page, or null when there is no configuration, no
        /// links, or no such link.
        /// </summary>
        public ResourceLink UpgradeLink => Configuration?.Links?.FirstOrDefault(link => link.Target == TargetType.UpgradePage);

        /// <summary>
        /// Whether the user has dealt with the upgrade offered (set when the upgrade is dismissed).
        /// </summary>
        public bool UpgradeActioned { get; set; }

        public IProcess CurrentProcess => CurrentSession.SessionProcess;

        /// <summary>
        /// Read through the session each time, so it follows the session's current authenticated
        /// context.
        /// </summary>
        public AuthenticationState AuthenticatedState => CurrentSession.AuthenticatedContext.AuthenticatedState;

        public IEnumerable<DeviceCapability> DeviceCapabilities => Device.Capabilities;

        /// <summary>
        /// The last configuration the server gave, or null before the first one.
        /// </summary>
        private VersionResponseModel Configuration => _configurationCache.Get(VersionComponent.ConfigurationCacheKey).Data;
    }
}
