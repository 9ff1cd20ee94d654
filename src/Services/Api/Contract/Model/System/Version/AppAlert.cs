using System;

namespace pribeRel.Services.Api.Contract.Model.System.Version
{
    /// <summary>
    /// An alert for the app's users, such as a system outage, and when it applies
    /// </summary>
    public class AppAlert
    {
        public string AlertKey { get; set; }

        public string Message { get; set; }

        public string Type { get; set; }

        public bool SystemOutage { get; set; }

        /// <summary>
        /// Start and end are plain DateTime values; nothing here checks that start precedes end.
        /// </summary>
        public DateTime StartDateTime { get; set; }

        public DateTime EndDateTime { get; set; }
    }
}
