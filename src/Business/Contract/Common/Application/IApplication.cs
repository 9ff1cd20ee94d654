/*
 * A read-only view of the running app: its metadata, device, current session, capabilities and
 * upgrade state.
 */
using System.Collections.Generic;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Business.Contract.Common.Session;

namespace pribeRel.Business.Contract.Common.Application
{
    public interface IApplication
    {
        IApplicationMetaData ApplicationMetaData { get; }

        IDevice Device { get; }

        ISession CurrentSession { get; }

        IEnumerable<Capability> Capabilities { get; }

        ResourceLink UpgradeLink { get; }

        /// <summary>
        /// Read-only here; VersionComponent.DismissUpgrade sets it only when the instance is the
        /// concrete Application class.
        /// </summary>
        bool UpgradeActioned { get; }
    }
}
