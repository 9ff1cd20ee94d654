/*
 * Wraps HttpClient. SendAsync sends a request and re-sends while the redirection builder reports a
 * redirect. It turns transport failures into coded exceptions, then runs the post-response
 * behaviours in order, each getting the previous one's output.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Security.Authentication;
using System.Threading.Tasks;
using pribeRel.Core.Exceptions;
using pribeRel.Services.Connectivity.Contract;
using pribeRel.Services.Http.Contract;
using pribeRel.Services.Http.Contract.Behaviours;

namespace pribeRel.Services.Http.Implementation
{
    /// <summary>
    /// Sends requests through the pinned handler, follows redirects, and passes each response through the post-response behaviours.
    /// A refused server certificate fails with CER000001, a failed connection with NWK000001 (no internet) or NWK000003.
    /// </summary>
    public class HttpService : IHttpService
    {
        private readonly HttpClient _client;
        private readonly IRedirectionRequestBuilder _redirectionRequestBuilder;
        private readonly IEnumerable<PostResponseBehaviour> _behaviours;
        private readonly IConnectionMonitor _connectionMonitor;

        public HttpService(
            HttpClientHandler httpClientHandler,
            IRedirectionRequestBuilder redirectionRequestBuilder,
            IEnumerable<PostResponseBehaviour> behaviours,
            IConnectionMonitor connectionMonitor)
        {
            _client = new HttpClient(httpClientHandler);
            _redirectionRequestBuilder = redirectionRequestBuilder;
            _behaviours = behaviours;
            _connectionMonitor = connectionMonitor;
        }

        public async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request)
        {
            HttpResponseMessage response;
            try
            {
                response = await _client.SendAsync(request);
                // Each redirect is sent as a new request from the builder. Only the first response
                // that is not a redirect goes on to the behaviours.
                while (_redirectionRequestBuilder.IsARedirect(response))
                {
                    request = _redirectionRequestBuilder.Build(request, response);
                    response = await _client.SendAsync(request);
                }
            }
            catch (HttpRequestException ex) when (ex.InnerException is AuthenticationException)
            {
                // This catch must stay before the general one: a TLS failure is also an
                // HttpRequestException, and the first matching catch wins.
                throw new CodedException(HttpExceptionCodes.CER000001.ToString(), "", HttpExceptionCodes.CER000001.GetDescription(), ex);
            }
            catch (Exception ex) when (ex is HttpRequestException || ex is TaskCanceledException)
            {
                // Timeouts surface as TaskCanceledException and also land here. The code follows
                // the connection monitor at the moment of failure: NWK000003 when it reports
                // Internet, NWK000001 for any other state.
                var code = _connectionMonitor.CurrentState == NetworkState.Internet ? HttpExceptionCodes.NWK000003 : HttpExceptionCodes.NWK000001;
                throw new CodedException(code.ToString(), "", code.GetDescription(), ex);
            }

            // Behaviours run only after a successful send, and any of them may throw or replace
            // the response.
            foreach (var behaviour in _behaviours)
                response = await behaviour.ApplyToResponseAsync(response);

            return response;
        }
    }
}
