/*
 * Maps an HTTP status code to the ResourceStatus values that BaseApiService uses to decide between
 * returning a result and throwing.
 */
using System.Net;
using pribeRel.Services.Api.Contract;

namespace pribeRel.Services.Api.Http.Extensions
{
    public static class HttpStatusCodeExtensions
    {
        public static ResourceStatus GetResourceStatus(this HttpStatusCode code)
        {
            // Comparing the integer lets codes with no named HttpStatusCode member still reach the
            // range test and the default.
            var statusCode = (int)code;
            switch (statusCode)
            {
                case 204:
                    return ResourceStatus.NoContent;
                case 201:
                    return ResourceStatus.Created;
                case 202:
                    return ResourceStatus.Accepted;
                default:
                {
                    // 204, 201 and 202 are matched first, so only the remaining 2xx codes, such as
                    // 200 or 206, become Success.
                    if (statusCode >= 200 & statusCode <= 299)
                        return ResourceStatus.Success;

                    switch (statusCode)
                    {
                        case 422:
                            return ResourceStatus.ValidationError;
                        case 401:
                            return ResourceStatus.Unauthenticated;
                        case 403:
                            return ResourceStatus.Unauthorized;
                        case 404:
                            return ResourceStatus.ResourceNotFound;
                        case 400:
                            return ResourceStatus.Exception;
                        case 405:
                            return ResourceStatus.MethodNotAllowed;
                        case 406:
                            return ResourceStatus.NotAcceptable;
                        case 415:
                            return ResourceStatus.UnsupportedMediaType;

                        // Any other code, e.g. 500 or 302, becomes Unknown, which
                        // GetHttpResponseAsync throws on.
                        default:
                            return ResourceStatus.Unknown;
                    }
                }
            }
        }
    }
}
