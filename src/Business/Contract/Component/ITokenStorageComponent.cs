/*
 * Sets, gets and removes token strings by BusinessTokenType, clears them, and reads a named claim
 * from a given token string.
 */
using pribeRel.Business.Contract.Common.Session;

namespace pribeRel.Business.Contract.Component
{
    public interface ITokenStorageComponent
    {
        void Set(BusinessTokenType tokenType, string value);
        string Get(BusinessTokenType tokenType);
        void Clear();
        void Remove(BusinessTokenType tokenType);
        string GetTokenClaim(string token, string claimType);
    }
}
