using System;

namespace pribeRel.Services.Api.Contract.Model.System.LogShipping
{
    /// <summary>
    /// A log sent to the API: who produced it, when, the user's email address and the log itself
    /// </summary>
    public class LogShippingRequestModel : ApiRequestModel
    {
        public Link Producer { get; set; }

        /// <summary>
        /// A DateTime carries no offset; its Kind decides whether it reads as local or UTC.
        /// </summary>
        public DateTime LogDateTime { get; set; }

        public string EmailAddress { get; set; }

        public string Log { get; set; }

        public string LogType { get; set; }
    }
}
