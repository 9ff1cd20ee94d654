/*
 * Local credential lifecycle: registering from an assurance token, the three login paths, logout,
 * password change and status, and biometrics preference and first-run flags. Renewal is driven by
 * two inbound events. StartCredentialRenewalAsync takes a RenewalRequiredEvent and
 * CompleteCredentialRenewalAsync takes a CredentialBoundEvent, each reporting success as a bool.
 */
using System.Threading.Tasks;
using pribeRel.Business.Contract.Model;

namespace pribeRel.Business.Contract.Component
{
    public interface ILocalCredentialComponent
    {
        Task<bool> StartCredentialRenewalAsync(RenewalRequiredEvent inboundEvent);

        bool FirstRun { get; set; }

        bool? BiometricsPreference { get; set; }

        Task<bool> RegisterCredentialAsync(string assuranceToken);

        void Clear();

        bool IsRegistered();

        bool ShowBiometricChallenge();

        Task<LoginResult> LoginUsingPasswordAsync(string password);

        Task<LoginResult> LoginUsingBiometricAsync();

        Task<LoginResult> LoginUsingKeystoreAsync();

        void Logout();

        bool ChangePassword(string currentPassword, string newPassword);

        LoginResult GetPasswordStatus();

        void CompleteLocalCredential(string password, bool useBiometrics);

        void ClearExceptDeviceAddress();

        Task<bool> CompleteCredentialRenewalAsync(CredentialBoundEvent inboundEventModel);
    }
}
