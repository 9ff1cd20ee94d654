/*
 * Kinds of outbound event; AuthenticationAccepted is the zero default.
 */
namespace pribeRel.Business.Contract.Model
{
    public enum OutboundEventType
    {
        AuthenticationAccepted,
        AuthenticationRejected,
        StepUpCompleted,
        StepUpCancelled,
        UpdateAttribute,
        VerificationCompletedEvent
    }
}
