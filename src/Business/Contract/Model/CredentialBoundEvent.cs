/*
 * Models an inbound event whose links point onward to a new credential issue statement. The
 * constructor hands every value to InboundEventModel without extra checks on event type or
 * additional data. The one added property looks through the base Links collection when read. A
 * missing link is reported as a LinkNotFoundException rather than a null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using pribeRel.Business.Contract.Common;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Core.Exceptions;

namespace pribeRel.Business.Contract.Model {
    public class CredentialBoundEvent : InboundEventModel {
        public CredentialBoundEvent(ulong eventId,
                                    string correlationId,
                                    EventStatus status,
                                    DateTime createdDate,
                                    DateTime? finalisedDate,
                                    DateTime expiryDate,
                                    EventAdditionalDataModel additionalData,
                                    InboundEventType eventType,
                                    IEnumerable<ResourceLink> links) : base(eventId,
                                                                            correlationId,
                                                                            status,
                                                                            createdDate,
                                                                            finalisedDate,
                                                                            expiryDate,
                                                                            additionalData,
                                                                            eventType,
                                                                            links) {
        }

        /// <summary>
        /// Nothing is cached, so the Links collection is searched again on every read.
        /// </summary>
        public ResourceLink NewCredentialIssueStatementLink {
            get {
                // If several links target NewCredentialIssueStatement, only the first in Links
                // order is returned.
                var result = Links.FirstOrDefault(l => l.Target ==
                                                       TargetType.NewCredentialIssueStatement);

                // Throwing with LNK000001 means callers never get null and need no null check
                // after reading this property.
                if (result == null) {
                    throw new LinkNotFoundException(BusinessExceptionCode.LNK000001);
                }

                return result;
            }
        }
    }
}
