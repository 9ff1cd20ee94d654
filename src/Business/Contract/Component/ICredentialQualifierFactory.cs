/*
 * Supplies the credential qualifier, and a renewal qualifier per correlationId.
 */
namespace pribeRel.Business.Contract.Component
{
    public interface ICredentialQualifierFactory
    {
        string GetCredentialQualifier();
        string GetRenewalCredentialQualifier(string correlationId);
    }
}
