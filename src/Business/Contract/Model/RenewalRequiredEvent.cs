/*
 * Models an inbound event that also exposes the link for issuing a statement. Every argument goes
 * to InboundEventModel unchanged, so the same correlation id check applies and DeleteEventLink
 * remains available.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using pribeRel.Business.Contract.Common.Process;

namespace pribeRel.Business.Contract.Model
{
    public class RenewalRequiredEvent : InboundEventModel
    {
        public RenewalRequiredEvent(ulong eventId, string correlationId, EventStatus status, DateTime createdDate,
            DateTime? finalisedDate, DateTime expiryDate, EventAdditionalDataModel additionalData, InboundEventType eventType,
            IEnumerable<ResourceLink> links) : base(eventId, correlationId, status, createdDate, finalisedDate,
            expiryDate, additionalData, eventType, links)
        {
        }

        public ResourceLink IssueStatementLink
        {
            get
            {
                // Searches Links for the first IssueStatement target on each read. When none
                // exists it throws with the same code DeleteEventLink uses, so the code alone does
                // not show which link was missing.
                var link = Links.FirstOrDefault(l => l.Target == TargetType.IssueStatement);

                if (link == null)
                {
                    throw new LinkNotFoundException(BusinessExceptionCode.LNK000001);
                }

                return link;
            }
        }
    }
}
