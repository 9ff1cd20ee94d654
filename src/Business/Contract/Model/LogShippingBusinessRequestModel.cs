/*
 * Packages one application log entry for shipping, and checks that the producer link, email
 * address and log text are present before storing them.
 */
using System;
using EnsureThat;
using pribeRel.Business.Contract.Common.Process;

namespace pribeRel.Business.Contract.Model
{
    public class LogShippingBusinessRequestModel
    {
        /// <summary>
        /// LogType is fixed to Application for every instance and is not taken from the
        /// constructor.
        /// </summary>
        public BusinessLogType LogType => BusinessLogType.Application;

        public ResourceLink Producer { get; }

        public DateTime LogDateTime { get; }

        public string EmailAddress { get; }

        public string Log { get; }


        public LogShippingBusinessRequestModel(ResourceLink systemIdentity, DateTime logDateTime, string emailAddress, string log)
        {
            // The systemIdentity argument is stored as Producer. logDateTime is not checked, so a
            // default DateTime is accepted.
            EnsureArg.IsNotNull(systemIdentity);
            EnsureArg.IsNotNullOrWhiteSpace(emailAddress);
            EnsureArg.IsNotNullOrWhiteSpace(log);
            Producer = systemIdentity;
            LogDateTime = logDateTime;
            EmailAddress = emailAddress;
            Log = log;
        }
    }
}
