using System;
using System.Collections.Generic;
using System.Linq;

namespace pribeRel.Business.Contract.Common.Session
{
    /// <summary>
    /// The identity of the person using the app, with the variations (changes of details) the server offers for it.
    /// </summary>
    public class PribeRelentity
    {
        public string IdentityId { get; }

        public string FirstName { get; }

        public string LastName { get; }

        public string EmailAddress { get; }

        public DateTime DateOfBirth { get; }

        /// <summary>
        /// Starts as an empty sequence, not null, so OfType and FirstOrDefault work on an identity
        /// with no variations. The setter lets a rebuilt identity take over another identity's
        /// list.
        /// </summary>
        public IEnumerable<IdentityVariation> Variations { get; set; } = Enumerable.Empty<IdentityVariation>();

        public PribeRelentity(string identityId, string firstName, string lastName, string emailAddress, DateTime dateOfBirth)
        {
            IdentityId = identityId;
            FirstName = firstName;
            LastName = lastName;
            EmailAddress = emailAddress;
            DateOfBirth = dateOfBirth;
        }
    }
}
