/*
 * Describes an outbound event by correlation id and type, and CreateEventModel adds an optional
 * evidence token. Both CreateEventModel constructors go through the base constructor, so a blank
 * correlation id is rejected for them too.
 */
using EnsureThat;
using pribeRel.Business.Contract.Common.Process;

namespace pribeRel.Business.Contract.Model
{
    public class OutboundEventModel : IBusinessApiResponseModel
    {
        public readonly string CorrelationId;
        public readonly OutboundEventType EventType;

        public OutboundEventModel(string correlationId, OutboundEventType eventType)
        {
            EnsureArg.IsNotNullOrWhiteSpace(correlationId, nameof(correlationId));
            CorrelationId = correlationId;
            EventType = eventType;
        }
    }

    public class CreateEventModel : OutboundEventModel
    {
        public string EvidenceToken { get; }

        /// <summary>
        /// Leaves EvidenceToken null. Use the three-argument constructor when a token has to be
        /// sent.
        /// </summary>
        public CreateEventModel(string correlationId, OutboundEventType eventType) : base(correlationId, eventType)
        {
        }

        public CreateEventModel(string correlationId, OutboundEventType eventType, string evidenceToken) : base(correlationId, eventType)
        {
            EvidenceToken = evidenceToken;
        }
    }
}
