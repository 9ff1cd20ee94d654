/*
 * Authenticates a password credential or a biometric credential against the password manager. A
 * password is checked directly, while a biometric login only reads the current password status and
 * is refused while a lock delay is running. On success both paths build a principal over secure
 * storage at the stored identity proofing level, or P1 if none parses, together with a new
 * identifier; any other credential type throws ArgumentException.
 */
using System;
using System.Threading.Tasks;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Business.Contract.Common.Session;
using pribeRel.Business.Contract.Component;
using pribeRel.Business.Contract.Model;
using pribeRel.Services.Storage.Contract;

namespace pribeRel.Business.Session
{
    public class SelfAssertedAuthenticationProvider : IAuthenticationProvider
    {
        private readonly IStorage _secureStorage;
        private readonly IPasswordManager _passwordManager;

        public AuthenticationState AuthenticatedState => AuthenticationState.AuthenticatedPasswordOnly;

        public SelfAssertedAuthenticationProvider(
            IStorage secureStorage,
            IPasswordManager passwordManager)
        {
            _secureStorage = secureStorage;
            _passwordManager = passwordManager;
        }

        public async Task<AuthenticationResult> Authenticate(ICredential credential)
        {
            if (credential is SelfAssertedCredential selfAssertedCredential)
            {
                var userEnteredPassword = selfAssertedCredential.Password;
                var passwordResult = _passwordManager.CheckPassword(userEnteredPassword);

                if (!passwordResult.Matched)
                {
                    // The failure result carries the remaining attempts and lock delay from the
                    // password check, and no principal.
                    return new AuthenticationResult(passwordResult.RemainingAttempts, passwordResult.LockedDelay);
                }

                var ipLevel = GetValue(StorageKey.IPLevel);
                // Parsing ignores case; a missing key yields an empty string, which fails to
                // parse, so the level falls back to P1.
                var success = Enum.TryParse(ipLevel, true, out IdentityProofingLevel identityProofingLevel);

                // The "N" format gives a new 32-digit hex identifier without hyphens.
                return new AuthenticationResult(new NorriNexPrincipal(_secureStorage, success ? identityProofingLevel : IdentityProofingLevel.P1),
                    Guid.NewGuid().ToString("N"));
            }

            if (credential is BiometricCredential biometricCredential)
            {
                var passwordResult = _passwordManager.GetPasswordStatus();

                // Both conditions must hold: an unmatched status with a zero lock delay still lets
                // the biometric login through to a principal.
                if (!passwordResult.Matched && passwordResult.LockedDelay > 0)
                {
                    return new AuthenticationResult(passwordResult.RemainingAttempts, passwordResult.LockedDelay);
                }

                var ipLevel = GetValue(StorageKey.IPLevel);
                var success = Enum.TryParse(ipLevel, true, out IdentityProofingLevel identityProofingLevel);

                return new AuthenticationResult(new NorriNexPrincipal(_secureStorage, success ? identityProofingLevel : IdentityProofingLevel.P1),
                    Guid.NewGuid().ToString("N"));
            }

            throw new ArgumentException("Invalid credential. The type was not supported.");
        }

        private string GetValue(StorageKey key)
            => _secureStorage.HasKey(key.ToString()) ? _secureStorage.GetValue(key.ToString()) : "";
    }
}
