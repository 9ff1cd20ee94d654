/*
 * Holds one inbound event as constructed: identifiers, status, dates, extra data, type and the
 * links that can act on it. Only the correlation id is checked, so the other values are stored as
 * given, including a null links sequence. DeleteEventLink searches Links on each read and throws
 * when there is no removal link rather than returning null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EnsureThat;
using pribeRel.Business.Contract.Common.Process;

namespace pribeRel.Business.Contract.Model
{
    public class InboundEventModel : IBusinessApiResponseModel
    {
        public ulong EventId { get; }

        public string CorrelationId { get; }

        public EventStatus Status { get; }

        public DateTime CreatedDate { get; }

        public DateTime? FinalisedDate { get; }

        /// <summary>
        /// Unlike the other properties, ExpiryDate has a public setter, so callers can change it
        /// after construction.
        /// </summary>
        public DateTime ExpiryDate { get; set; }

        public EventAdditionalDataModel AdditionalData { get; }

        public InboundEventType EventType { get; }

        public IEnumerable<ResourceLink> Links { get; }

        public InboundEventModel(ulong eventId, string correlationId, EventStatus status, DateTime createdDate,
            DateTime? finalisedDate, DateTime expiryDate, EventAdditionalDataModel additionalData, InboundEventType eventType,
            IEnumerable<ResourceLink> links)
        {
            // Throws for a null, empty or whitespace correlation id before any property is
            // assigned, so construction fails outright instead of leaving a partly filled model.
            EnsureArg.IsNotNullOrWhiteSpace(correlationId, nameof(correlationId));
            EventId = eventId;
            CorrelationId = correlationId;
            Status = status;
            CreatedDate = createdDate;
            FinalisedDate = finalisedDate;
            ExpiryDate = expiryDate;
            AdditionalData = additionalData;
            EventType = eventType;
            Links = links;
        }

        public ResourceLink DeleteEventLink
        {
            get
            {
                // Takes the first link whose target is Remove and ignores any later matches. If
                // Links was stored as null, this lookup throws instead of the constructor.
                var link = Links.FirstOrDefault(l => l.Target == TargetType.Remove);

                if (link == null)
                {
                    throw new LinkNotFoundException(BusinessExceptionCode.LNK000001);
                }

                return link;
            }
        }
    }
}
