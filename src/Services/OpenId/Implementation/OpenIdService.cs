/*
 * Exchanges an extension-grant request for a token by POSTing its form-encoded payload to the
 * token endpoint under the configured base URL, then maps the reply. AuthenticateAsync builds the
 * message, logs short request and response summaries, and reads the body as UTF-8. A success body
 * becomes a logged OpenIdResponse, and failure statuses become OpenIdException with a matching
 * error code. A 400 whose body mentions invalid_grant returns null instead of throwing, so callers
 * must handle null.
 */
using System;
using System.Linq;
using pribeRel.Services.Http.Contract;
using pribeRel.Services.Log.Contract;
using System.Net;
using System.Net.Http;
using System.Text;
using pribeRel.Services.OpenId.Contract;
using System.Threading.Tasks;

namespace pribeRel.Services.OpenId.Implementation
{
    public class OpenIdService : IOpenIdService
    {
        private IHttpConfig _config { get; }
        private IHttpService _httpService { get; }
        private readonly ILogger _logger;

        public OpenIdService(IHttpService httpService, IHttpConfig config, ILogger logger)
        {
            _httpService = httpService;
            _config = config;
            _logger = logger;
        }

        public async Task<OpenIdResponse> AuthenticateAsync(OpenIdRequest request)
        {
            // The cast throws InvalidCastException before any HTTP call if the request is not an
            // ExtensionGrantRequest.
            var httpRequest = GetHttpRequestMessage((ExtensionGrantRequest)request);
            PrintHttpRequest(httpRequest);
            request.Log(_logger);
            var response = await _httpService.SendAsync(httpRequest);
            PrintHttpResponse(response);
            // The body is read before the status check so that error content can be logged and
            // searched for invalid_grant.
            var bytes = await response.Content.ReadAsByteArrayAsync();
            var content = Encoding.UTF8.GetString(bytes);
            if (!response.IsSuccessStatusCode)
            {
                _logger.Info(content);
                switch (response.StatusCode)
                {
                    case HttpStatusCode.NotFound:
                        throw new OpenIdException(OpenIdErrorCode.ResourceNotFound, "Missing resource");
                    case HttpStatusCode.Unauthorized:
                        throw new OpenIdException(OpenIdErrorCode.Unauthenticated, "Unauthenticated");
                    case HttpStatusCode.Forbidden:
                        throw new OpenIdException(OpenIdErrorCode.Unauthorised, "Unauthorised");
                    case HttpStatusCode.BadRequest:
                        // A rejected grant, such as a body containing "error":"invalid_grant", is
                        // reported as null rather than as an exception.
                        if (IsInvalidGrant(content))
                            return null;
                        throw new OpenIdException(OpenIdErrorCode.Unexpected,
                            "Unexpected error returned: " + response.StatusCode);
                    case HttpStatusCode.InternalServerError:
                        throw new OpenIdException(OpenIdErrorCode.InternalError, "Internal server error");
                    default:
                        throw new OpenIdException(OpenIdErrorCode.Unexpected,
                            "Unexpected error returned: " + response.StatusCode);
                }
            }

            var openIdResponse = new OpenIdResponse(content);
            openIdResponse.Log(_logger);
            return openIdResponse;
        }

        private bool IsInvalidGrant(string response)
        {
            // A null body counts as not an invalid grant, so it falls through to the Unexpected
            // error.
            return response?.Contains("invalid_grant") ?? false;
        }

        private HttpRequestMessage GetHttpRequestMessage(ExtensionGrantRequest request)
        {
            var httpRequest = new HttpRequestMessage(HttpMethod.Post, FormatLocation("core/connect/token"));
            var headers = request.GetHeaders();
            var payload = request.GetPayload();
            // With a null payload the POST is sent without a body.
            if (payload != null)
                httpRequest.Content = new FormUrlEncodedContent(payload);
            // Content-Type is skipped because the request header collection rejects content
            // headers, and FormUrlEncodedContent sets its own.
            foreach (var header in headers.Where(p => p.Key != "Content-Type"))
                httpRequest.Headers.Add(header.Key, header.Value);
            return httpRequest;
        }

        private string FormatLocation(string location)
        {
            // Absolute locations pass through unchanged. Otherwise slashes are trimmed so exactly
            // one joins the parts, e.g. base "x/" plus "/core" gives "x/core".
            return location.StartsWith("http", StringComparison.InvariantCulture)
                ? location
                : _config.BaseUrl.TrimEnd('/') + '/' + location.TrimStart('/');
        }

        private void PrintHttpRequest(HttpRequestMessage request)
        {
            _logger.Info("\n" + GetType().Name + "\n---HTTP Request ---", false);
            // Only the path is logged, not the host or query string.
            _logger.Info("\n" + request.RequestUri.AbsolutePath + "\n");
        }

        private void PrintHttpResponse(HttpResponseMessage response)
        {
            _logger.Info(GetType().Name + " ---HTTP Response ---\n" + response.StatusCode, false);
        }
    }
}
