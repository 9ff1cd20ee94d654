using System;
using pribeRel.Business.Contract;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Component;
using pribeRel.Business.Contract.Model;
using pribeRel.Services.Storage.Contract;
using EnsureThat;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Business.Contract.Common.Session;

namespace pribeRel.Business.Component
{
    /// <summary>
    /// This class contains methods to get and set user and session specific data.  All Component.  
    /// </summary>
    public class IdentityComponent : IIdentityComponent
    {
        protected readonly ITokenStorageComponent TokenStorageComponent;
        private readonly IStorage _secureStorage;
        private readonly IApplication _application;
        private readonly ISessionManager _sessionManager;

        public IdentityComponent(IApplication application, ITokenStorageComponent tokenStorageComponent, IStorage secureStorage, ISessionManager sessionManager)
        {
            _application = application;
            _sessionManager = sessionManager;
            TokenStorageComponent = tokenStorageComponent;
            _secureStorage = secureStorage;
        }
        
        /// <summary>
        /// Nothing is removed here; the ceremony keys stay in secure storage until that storage is
        /// cleared.
        /// </summary>
        public void Clear()
        {
        }

        /// <summary>
        /// Register a user by storing the process id and email and setting the Identity Proofing Level as P2.
        /// </summary>
        /// <param name="email"></param>
        public void RegisterUser(string email)
        {
            // The ceremony correlation id is the current session's process id.
            _secureStorage.SetValue(StorageKey.CeremonyCorrelationId.ToString(), _application.CurrentSession.SessionProcess.ProcessId);
            _secureStorage.SetValue(StorageKey.CeremonyEmail.ToString(), email);
            _secureStorage.SetValue(StorageKey.CeremonyIdentityProofingLevel.ToString(), IdentityProofingLevel.P2.ToString());
        }

        /// <summary>
        /// Populate identity secure storage with collected ceremony details collected pretty much at the end of Registration.
        /// </summary>
        /// <param name="firstName"></param>
        /// <param name="lastName"></param>
        /// <param name="dateOfBirth"></param>
        public void UpdateIdentity(string firstName, string lastName, string dateOfBirth)
        {
            // A null first name is stored as empty text; last name and date of birth are stored as
            // given.
            _secureStorage.SetValue(StorageKey.CeremonyFirstName.ToString(), firstName ?? "");
            _secureStorage.SetValue(StorageKey.CeremonyLastName.ToString(), lastName);
            _secureStorage.SetValue(StorageKey.CeremonyDateOfBirth.ToString(), dateOfBirth);
            // The parse uses the current culture. On failure birthDate stays DateTime.MinValue,
            // and that value is still passed to the session.
            DateTime.TryParse(dateOfBirth, out var birthDate);
            // The session is only updated while someone is logged in; storage is written either
            // way.
            if (SessionIdentity != null)
                _sessionManager.UpdateIdentityDetails(firstName, lastName, dateOfBirth: birthDate);
        }

        /// <summary>
        /// Populate identity secure storage with user email address.
        /// </summary>
        /// <param name="emailAddress"></param>
        public void UpdateEmail(string emailAddress)
        {
            // Throws before anything is stored when the address is null or whitespace.
            EnsureArg.IsNotNullOrWhiteSpace(emailAddress);
            _secureStorage.SetValue(StorageKey.CeremonyEmail.ToString(), emailAddress);
            // Only the email changes; the names are taken from the session itself.
            if (SessionIdentity != null)
                _sessionManager.UpdateIdentityDetails(SessionIdentity.FirstName, SessionIdentity.LastName, emailAddress);
        }

        // The logged-in person's identity in the session (none before a log-in): it follows what is stored.
        private PribeRelentity SessionIdentity => _application.CurrentSession.AuthenticatedContext?.Current?.PribeRelentity;
    }
}
