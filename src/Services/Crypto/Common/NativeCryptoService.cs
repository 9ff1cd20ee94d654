/*
 * Runs a two-step certificate enrollment, keyed by a credential qualifier, on top of the
 * certificate factory and the credential repository. CreateRequest builds a request, stores its
 * private key and password, and returns the request as base64. InsertPublicCertificate later joins
 * the issued certificate with that key into a PKCS#12 store, saves it with the credential id, and
 * removes the raw key. GetCredential loads the saved store as a certificate with its private key.
 * An insert before CreateRequest does nothing, and GetCredential before an insert fails because no
 * encoded credential exists.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using EnsureThat;
using pribeRel.Services.Crypto.Contract;
using pribeRel.Services.Crypto.Contract.Model;

namespace pribeRel.Services.Crypto.Common
{
    public class NativeCryptoService : ICryptoService
    {
        private readonly INativeCryptographyRepository _credentialRepository;
        private readonly ICertificateFactory _certificateFactory;

        public NativeCryptoService(
            INativeCryptographyRepository credentialRepository,
            ICertificateFactory certificateFactory)
        {
            EnsureArg.IsNotNull(certificateFactory);

            _credentialRepository = credentialRepository;
            _certificateFactory = certificateFactory;
        }

        public CreateResult CreateRequest(CreateRequest operation)
        {
            try
            {
                var pkcs10Result = _certificateFactory.CreatePKCS10Request();
                // Storing the key also adds the qualifier to the list that Clear walks.
                _credentialRepository.SetPrivateKey(
                    pkcs10Result.PrivateKey,
                    operation.CredentialQualifier);
                _credentialRepository.SetPassword(operation.Password, operation.CredentialQualifier);
                return new CreateResult(
                    Convert.ToBase64String(pkcs10Result.CertificateSigningRequest),
                    "DummyRequestId");
            }
            catch (CryptoException)
            {
                throw;
            }
            catch (Exception ez)
            {
                // Any other failure, such as the Exception the factory throws when the request
                // fails verification, is wrapped with code CRY000006 and kept as the inner
                // exception.
                throw new CryptoException(
                    CryptoExceptionCode.CRY000006.ToString(),
                    CryptoExceptionCode.CRY000006.GetDescription(),
                    ez);
            }
        }

        public void Delete(DeleteRequest operation)
        {
            _credentialRepository.Delete(operation.CredentialQualifier);
        }

        public void Clear()
        {
            _credentialRepository.Clear();
        }

        public GetCredentialResult GetCredential(GetCredentialRequest operation)
        {
            try
            {
                // The password read here is the one saved by CreateRequest and used when the store
                // was built.
                var cert = _certificateFactory.CreatePkcs12Certificate(
                    _credentialRepository.GetEncodedCredential(operation.CredentialQualifier),
                    _credentialRepository.GetPassword(operation.CredentialQualifier)
                );

                if (cert == null)
                    throw new CryptoException(CryptoExceptionCode.CRY000004);

                // A certificate loaded without its private key is rejected with a separate code.
                if (!cert.HasPrivateKey)
                    throw new CryptoException(CryptoExceptionCode.CRT000001);

                return new GetCredentialResult(
                    cert,
                    _credentialRepository.GetCredentialId(operation.CredentialQualifier));
            }
            catch (CryptoException)
            {
                throw;
            }
            catch (Exception ez)
            {
                throw new CryptoException(
                    CryptoExceptionCode.CRY000005.ToString(),
                    ez.Message,
                    ez);
            }
        }

        public void InsertPublicCertificate(InsertPublicCertificateRequest operation)
        {
            try
            {
                var privateKey =
                    _credentialRepository.GetPrivateKey(operation.CredentialQualifier);
                // A missing key means there is no pending request, for example on a second insert
                // after the first one deleted the key, and the call then returns without error.
                if (privateKey == null) return;
                var pkcs7Cert = Convert.FromBase64String(operation.P7CBase64);
                var pkcs12Base64 = _certificateFactory
                    .CreatePkcs12Certificate(
                        privateKey,
                        pkcs7Cert,
                        _credentialRepository.GetPassword(operation.CredentialQualifier));
                _credentialRepository.SetEncodedCredential(pkcs12Base64, operation.CredentialQualifier);
                _credentialRepository.SetCredentialId(operation.CredentialId, operation.CredentialQualifier);
                // The raw key is removed only after the store and the id are saved. If an earlier
                // step throws, the key stays and the insert can be repeated.
                _credentialRepository.DeletePrivateKey(operation.CredentialQualifier);
            }
            catch (Exception ez)
            {
                // Every failure here, a CryptoException included, is reported as CRY000004.
                throw new CryptoException(
                    CryptoExceptionCode.CRY000004.ToString(),
                    "Unable to insert the credential",
                    ez);
            }
        }
    }
}
