/*
 * Declares three asynchronous ways to log in, by password, biometric or keystore, each yielding a
 * LoginResult.
 */
using System.Threading.Tasks;
using pribeRel.Business.Contract.Model;

namespace pribeRel.Business.Contract.Component
{
    public interface IAuthenticationComponent
    {
        Task<LoginResult> LoginUsingPasswordAsync(string password);
        Task<LoginResult> LoginUsingBiometricAsync();
        Task<LoginResult> LoginUsingKeystoreAsync();
    }
}
