/*
 * Immutable password credential: the password must not be null, or EnsureThat throws, while
 * credentialId is stored as given, even when null.
 */
using pribeRel.Business.Contract.Common.Session;

using EnsureThat;

namespace pribeRel.Business.Session
{
    public class SelfAssertedCredential : ICredential
    {
        public string Password { get; }
        public string CredentialId { get; }
        /// <summary>
        /// A fixed address, the same for every instance.
        /// </summary>
        public string ResourceAddress => "priberel://credential/password";

        public SelfAssertedCredential(string password, string credentialId)
        {
            EnsureArg.IsNotNull(password);

            Password = password;
            CredentialId = credentialId;
        }
    }
}
