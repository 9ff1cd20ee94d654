/*
 * Decides which responses are redirects and builds the follow-up request. HttpService alternates
 * the two until a response is not a redirect.
 */
using System.Net;
using System.Net.Http;
using pribeRel.Services.Http.Contract;

namespace pribeRel.Services.Http.Implementation
{
    public class RedirectionRequestBuilder : IRedirectionRequestBuilder
    {
        public bool IsARedirect(HttpResponseMessage response)
        {
            switch (response.StatusCode)
            {
                case HttpStatusCode.MovedPermanently:
                case HttpStatusCode.Found:
                case HttpStatusCode.SeeOther:
                case HttpStatusCode.TemporaryRedirect:
                case HttpStatusCode.PermanentRedirect:
                    // A redirect status without a Location header counts as a final response,
                    // since there is no target to follow.
                    return response.Headers.Location != null;
                default:
                    return false;
            }
        }

        /// <summary>
        /// The request that follows the redirect: the same method and body for 307 and 308, a GET otherwise, with the same headers
        /// </summary>
        public HttpRequestMessage Build(HttpRequestMessage request, HttpResponseMessage response)
        {
            var keepMethod = response.StatusCode == HttpStatusCode.TemporaryRedirect || response.StatusCode == HttpStatusCode.PermanentRedirect;
            var redirect = new HttpRequestMessage(
                keepMethod ? request.Method : HttpMethod.Get,
                new System.Uri(request.RequestUri, response.Headers.Location));

            // Only 307 and 308 carry the body over. 301, 302 and 303 become a GET without a body.
            if (keepMethod)
                redirect.Content = request.Content;

            foreach (var header in request.Headers)
                redirect.Headers.TryAddWithoutValidation(header.Key, header.Value);

            return redirect;
        }
    }
}
