/*
 * Models an inbound event of type AuthenticationRequired by passing every value to
 * InboundEventModel and then narrowing what it accepts. Callers must supply the matching event
 * type and non-null additional data. Otherwise construction fails, so no instance of this type can
 * hold another event type.
 */
using System;
using System.Collections.Generic;
using EnsureThat;
using pribeRel.Business.Contract.Common;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Core.Exceptions;

namespace pribeRel.Business.Contract.Model {
    public class AuthenticationRequiredEventModel : InboundEventModel {
        public AuthenticationRequiredEventModel(ulong eventId,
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
            // Both checks run only after the base constructor has finished, so any validation in
            // InboundEventModel happens first. EnsureArg throws an argument exception here if, for
            // example, a CredentialBound type is passed in.
            EnsureArg.IsTrue(eventType == InboundEventType.AuthenticationRequired);
            // Without additional data this event is rejected, even though the base parameter
            // itself may accept null.
            EnsureArg.IsNotNull(additionalData);
        }
    }
}
