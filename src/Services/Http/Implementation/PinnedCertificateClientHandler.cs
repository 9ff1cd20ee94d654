using System.Linq;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;
using pribeRel.Services.Http.Contract;

namespace pribeRel.Services.Http.Implementation
{
    /// <summary>
    /// Accepts a server only when its certificate carries the public key of one of the app's transport certificates
    /// (the one in use and the one that renews it); redirects are left to <see cref="IRedirectionRequestBuilder"/>
    /// </summary>
    public class PinnedCertificateClientHandler : HttpClientHandler
    {
        private readonly IHttpConfig _config;

        public PinnedCertificateClientHandler(IHttpConfig config)
        {
            _config = config;
            AllowAutoRedirect = false;
            // Only the public-key comparison decides acceptance. The chain and policy errors
            // passed in do not affect the result.
            ServerCertificateCustomValidationCallback = (request, certificate, chain, errors) => IsPinned(certificate);
        }

        public bool IsPinned(X509Certificate2 certificate)
        {
            if (certificate == null)
                return false;

            var publicKey = certificate.GetPublicKey();
            // Comparing keys rather than whole certificates accepts a reissued certificate with
            // the same key. Either configured certificate may be null.
            return new[] { _config.ExpiringTransportCertificate, _config.RenewedTransportCertificate }
                .Any(pinned => pinned != null && pinned.GetPublicKey().SequenceEqual(publicKey));
        }
    }
}
