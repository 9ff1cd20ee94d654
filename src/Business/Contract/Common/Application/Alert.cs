/*
 * An immutable alert from the server configuration. VersionComponent.GetSystemMessages shows it
 * only while its AlertKey is not dismissed and the UTC time is at or after StartDateTime and
 * before EndDateTime.
 */
using System;

namespace pribeRel.Business.Contract.Common.Application
{
    public class Alert
    {
        public string AlertKey { get; }

        public string Message { get; }

        public string Type { get; }

        public bool SystemOutage { get; }

        public DateTime StartDateTime { get; }

        public DateTime EndDateTime { get; }

        public Alert(string alertKey, string message, string type, bool systemOutage, DateTime startDateTime, DateTime endDateTime)
        {
            AlertKey = alertKey;
            Message = message;
            Type = type;
            SystemOutage = systemOutage;
            StartDateTime = startDateTime;
            EndDateTime = endDateTime;
        }
    }
}
