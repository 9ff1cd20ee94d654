/*
 * Wraps an existing authentication context so that its principal shows changed identity details.
 * The state, session identity and credential are still read from the wrapped context on every
 * access. The wrapped principal's identity is copied once, at construction, into a new
 * PribeRelentity.
 */
using System;
using pribeRel.Business.Contract.Common.Process;

namespace pribeRel.Business.Contract.Common.Session
{
    /// <summary>
    /// An authentication context whose identity carries new first and last names (and, when given, a new email address
    /// and date of birth; the identity proofing level, when given, is the one the process has reached since).
    /// </summary>
    public class UpdatedAuthenticationContext : IAuthenticationContext
    {
        private readonly IAuthenticationContext _origin;

        public AuthenticationState AuthenticatedState => _origin.AuthenticatedState;

        public string AuthenticatedSessionIdentity => _origin.AuthenticatedSessionIdentity;

        public INorriNexPrincipal Current { get; }

        public ICredential CurrentCredential => _origin.CurrentCredential;

        public UpdatedAuthenticationContext(IAuthenticationContext origin, string firstName, string lastName,
            string emailAddress = null, DateTime? dateOfBirth = null, IdentityProofingLevel? ipLevel = null)
        {
            _origin = origin;
            // Requires origin.Current and its PribeRelentity to be non-null. ExpiredContext and
            // UnauthenticatedContext return null for Current, so wrapping either one throws a
            // NullReferenceException inside UpdatedPrincipal.
            Current = new UpdatedPrincipal(origin.Current, firstName, lastName, emailAddress, dateOfBirth, ipLevel);
        }

        private class UpdatedPrincipal : INorriNexPrincipal
        {
            private readonly INorriNexPrincipal _origin;

            public bool HasSystemIdentity => _origin.HasSystemIdentity;

            public IdentityProofingLevel IPLevel { get; }

            public PribeRelentity PribeRelentity { get; }

            public UpdatedPrincipal(INorriNexPrincipal origin, string firstName, string lastName, string emailAddress, DateTime? dateOfBirth,
                IdentityProofingLevel? ipLevel)
            {
                _origin = origin;
                // A null level keeps the origin's level. For example, passing Proofing200 yields
                // Proofing200 whatever the old level was.
                IPLevel = ipLevel ?? origin.IPLevel;
                var identity = origin.PribeRelentity;
                // The first and last names are always replaced, even by null. A null email or date
                // of birth keeps the old value. The Variations sequence is shared with the old
                // identity, not copied.
                PribeRelentity = new PribeRelentity(identity.IdentityId, firstName, lastName, emailAddress ?? identity.EmailAddress,
                    dateOfBirth ?? identity.DateOfBirth)
                {
                    Variations = identity.Variations
                };
            }
        }
    }
}
