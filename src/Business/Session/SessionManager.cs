/*
 * Wraps the authentication component and stores its results in the shared session, whose context
 * setter raises the authentication events. Password and biometric logins accept only a
 * password-only context; a keystore login first requires an existing password-only or keystore
 * context and accepts only a keystore result. Logout swaps in an expired context, Reset clears the
 * session, and every login returns the component's result whether or not it was stored.
 */
using System;
using System.Threading.Tasks;
using pribeRel.Business.Contract;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Business.Contract.Common.Session;
using pribeRel.Business.Contract.Component;
using pribeRel.Business.Contract.Model;
using pribeRel.Services.Log.Contract;

namespace pribeRel.Business.Session
{
    public class SessionManager : ISessionManager
    {
        private readonly ISession _session;
        private readonly IAuthenticationComponent _authenticationComponent;

        /// <summary>
        /// Reads and writes go straight to the session, so each assignment below triggers the
        /// session's setter side effects.
        /// </summary>
        private IAuthenticationContext AuthenticatedContext
        {
            get => _session.AuthenticatedContext;
            set => _session.AuthenticatedContext = value;
        }

        protected readonly ILogger Logger;

        public SessionManager(
            ISession session,
            IAuthenticationComponent authenticationComponent,
            ILogger logger)
        {
            _session = session;
            _authenticationComponent = authenticationComponent;
            Logger = logger;
        }

        public virtual async Task<LoginResult> LoginUsingPasswordAsync(string password)
        {
            var loginResult = await _authenticationComponent.LoginUsingPasswordAsync(password);

            // An authenticated result in any other state, such as keystore, is returned to the
            // caller but not stored in the session.
            var result = loginResult.Authenticated &&
                         loginResult.AuthenticationContext.AuthenticatedState == AuthenticationState.AuthenticatedPasswordOnly;

            if (result)
            {
                AuthenticatedContext = loginResult.AuthenticationContext;
            }

            return loginResult;
        }

        public virtual async Task<LoginResult> LoginUsingBiometricAsync()
        {
            var loginResult = await _authenticationComponent.LoginUsingBiometricAsync();

            var result = loginResult.Authenticated &&
                         loginResult.AuthenticationContext.AuthenticatedState == AuthenticationState.AuthenticatedPasswordOnly;

            if (result)
            {
                AuthenticatedContext = loginResult.AuthenticationContext;
            }

            return loginResult;
        }

        public virtual async Task<LoginResult> LoginUsingKeystoreAsync()
        {
            // Calling before a password or biometric login, with a null, unauthenticated or
            // expired context, throws EntityNotValid.
            if (AuthenticatedContext == null || (
                    AuthenticatedContext.AuthenticatedState != AuthenticationState.AuthenticatedPasswordAndKeystore &&
                    AuthenticatedContext.AuthenticatedState != AuthenticationState.AuthenticatedPasswordOnly)
            )
            {
                throw new BusinessException(BusinessExceptionCode.EntityNotValid);
            }

            var loginResult = await _authenticationComponent.LoginUsingKeystoreAsync();

            // An expired certificate returns early and leaves the current context untouched.
            if (loginResult.CertificateExpired)
            {
                return loginResult;
            }

            var result = loginResult.Authenticated &&
                         loginResult.AuthenticationContext.AuthenticatedState == AuthenticationState.AuthenticatedPasswordAndKeystore;

            if (result)
            {
                // Variations are read from the old context before it is replaced, then copied onto
                // the new one; reading them after the swap would return the new context's values.
                var currentVariations = AuthenticatedContext.Current.PribeRelentity.Variations;

                AuthenticatedContext = loginResult.AuthenticationContext;
                AuthenticatedContext.Current.PribeRelentity.Variations = currentVariations;
            }

            return loginResult;
        }

        public void UpdateIdentityDetails(string firstName, string lastName, string emailAddress = null, DateTime? dateOfBirth = null)
        {
            // The current context becomes the base that the updated context wraps.
            var authenticationContext = AuthenticatedContext;

            // the session sets the process's level from the principal's: the process keeps the level it has reached
            AuthenticatedContext = new UpdatedAuthenticationContext(authenticationContext, firstName, lastName, emailAddress, dateOfBirth,
                _session.SessionProcess.ProcessIPLevel);
        }

        public virtual void Logout(LogoutReason sessionExpiryReason)
        {
            // Assigning the expired context makes the session publish UserLoggedOut.
            AuthenticatedContext = ExpiredContextCreator.CreateExpiredContext(sessionExpiryReason);
        }

        public virtual void Reset()
        {
            // Clear replaces the process and resets the context to the unauthenticated instance.
            _session.Clear();
        }
    }
}
