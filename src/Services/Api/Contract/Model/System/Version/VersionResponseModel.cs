using System.Collections.Generic;

namespace pribeRel.Services.Api.Contract.Model.System.Version
{
    /// <summary>
    /// The app's configuration from the API: its links (such as the upgrade page), the capabilities switched on and the alerts to show
    /// </summary>
    public class VersionResponseModel : IResponseModel
    {
        public IEnumerable<Link> Links { get; set; }

        public IEnumerable<string> Capabilities { get; set; }

        public IEnumerable<AppAlert> Alerts { get; set; }

        /// <summary>
        /// Validate checks nothing, so any of the three lists may arrive null or empty.
        /// </summary>
        public void Validate()
        {
        }
    }
}
