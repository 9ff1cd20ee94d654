/*
 * Logs the user in by password, biometric or keystore. It also updates identity details, logs out
 * with a reason, or resets.
 */
using System;
using System.Threading.Tasks;
using pribeRel.Business.Contract.Model;

namespace pribeRel.Business.Contract.Common.Session
{
    public interface ISessionManager
    {
        Task<LoginResult> LoginUsingPasswordAsync(string password);

        Task<LoginResult> LoginUsingBiometricAsync();

        Task<LoginResult> LoginUsingKeystoreAsync();

        /// <summary>
        /// The email address and date of birth may be omitted; the names may not.
        /// </summary>
        void UpdateIdentityDetails(string firstName, string lastName, string emailAddress = null, DateTime? dateOfBirth = null);

        void Logout(LogoutReason sessionExpiryReason);

        void Reset();
    }
}
