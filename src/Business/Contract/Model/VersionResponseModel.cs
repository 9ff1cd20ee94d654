using System.Collections.Generic;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Common.Process;

namespace pribeRel.Business.Contract.Model
{
    /// <summary>
    /// The configuration the server gives this version of the app: its alerts, the capabilities it may use and its links (e.g. to upgrade).
    /// </summary>
    public class VersionResponseModel : IBusinessApiResponseModel
    {
        public IEnumerable<Alert> Alerts { get; }

        public IEnumerable<Capability> Capabilities { get; }

        public IEnumerable<ResourceLink> Links { get; }

        /// <summary>
        /// Stored as given. The mapper passes an empty alert list when the server sends none, and
        /// only capability names this enum defines.
        /// </summary>
        public VersionResponseModel(IEnumerable<Alert> alerts, IEnumerable<Capability> capabilities, IEnumerable<ResourceLink> links)
        {
            Alerts = alerts;
            Capabilities = capabilities;
            Links = links;
        }
    }
}
