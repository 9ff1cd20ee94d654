/*
 * Creates a token of a given BusinessTokenType asynchronously, reads a token's identity, or
 * clears.
 */
using System.Threading.Tasks;
using pribeRel.Business.Contract.Common.Session;

namespace pribeRel.Business.Contract.Component
{
    public interface ITokenServiceComponent
    {
        Task<string> CreateAsync(BusinessTokenType tokenType);
        string GetTokenIdentity(string token);
        void Clear();
    }
}
