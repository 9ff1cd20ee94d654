/*
 * A credential that holds only the id it is given, with one fixed resource address shared by every
 * biometric credential.
 */
using pribeRel.Business.Contract.Common.Session;

namespace pribeRel.Business.Session
{
    public class BiometricCredential : ICredential
    {
        public string CredentialId { get; }
        public string ResourceAddress => "priberel://credential/biometric";

        public BiometricCredential(string credentialId)
        {
            CredentialId = credentialId;
        }
    }
}
