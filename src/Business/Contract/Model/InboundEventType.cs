/*
 * Kinds of inbound event; AuthenticationRequired is the zero default.
 */
namespace pribeRel.Business.Contract.Model
{
    public enum InboundEventType
    {
        AuthenticationRequired,
        CredentialRenewalRequired,
        CredentialBoundToDevice
    }
}
