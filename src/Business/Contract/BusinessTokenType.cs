/*
 * Lists the kinds of token the business layer distinguishes.
 */
namespace pribeRel.Business.Contract
{
    public enum BusinessTokenType
    {
        AccessToken,
        AssuranceToken,
        CredentialToken,
        VerificationCommand,
        Assertion
    }
}
