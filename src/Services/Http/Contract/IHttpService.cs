/*
 * Sets out the HTTP contract: error codes, a sender returning responses, configuration with two
 * transport certificates, and a redirect checker that builds follow-up requests.
 */
using pribeRel.Services.Http.Contract.Behaviours;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;

namespace pribeRel.Services.Http.Contract
{
    /// <summary>
    /// Text for each code comes from GetDescription, so a member added here without a matching case
    /// there reports the unknown-code message.
    /// </summary>
    public enum HttpExceptionCodes
    {
        NWK000001,
        NWK000002,
        NWK000003,
        CER000001
    }

    public interface IHttpService
    {
        Task<HttpResponseMessage> SendAsync(HttpRequestMessage request);
    }

    public interface IHttpConfig
    {
        string BaseUrl { get; }
        string ApplicationName { get; }
        string ApplicationVersion { get; }
        X509Certificate2 ExpiringTransportCertificate { get; }
        X509Certificate2 RenewedTransportCertificate { get; }
    }

    public interface IRedirectionRequestBuilder
    {
        bool IsARedirect(HttpResponseMessage response);

        HttpRequestMessage Build(HttpRequestMessage request, HttpResponseMessage response);
    }
}
