/*
 * Holds the HTTP mapping shared by API services: it turns an ApiHttpRequest into an
 * HttpRequestMessage with an absolute URL, a body and audit headers, and turns an
 * HttpResponseMessage into an ApiResult or an exception. The configuration supplies the base URL
 * and the application name and version. ApiService calls GetHttpRequestMessage before sending and
 * GetHttpResponseAsync after.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using pribeRel.Services.Api.Contract;
using pribeRel.Services.Api.Contract.Model;
using pribeRel.Services.Api.Http.Extensions;
using pribeRel.Services.Http.Contract;
using Newtonsoft.Json;

namespace pribeRel.Services.Api.Http
{
    public class BaseApiService
    {
        protected IHttpConfig _config { get; }

        public BaseApiService(IHttpConfig config)
        {
            // A null config fails here rather than later, when a URL or an audit header is built.
            _config = config ?? throw new ArgumentNullException(nameof(config));
        }

        public async Task<ApiResult<T>> GetHttpResponseAsync<T>(HttpResponseMessage message)
            where T : class, IResponseModel
        {
            // The whole body is decoded as UTF-8 before the status is checked, because several
            // branches below parse it.
            var data = await message.Content.ReadAsByteArrayAsync();
            var json = System.Text.Encoding.UTF8.GetString(data);

            var status = message.StatusCode.GetResourceStatus();

            switch (status)
            {
                case ResourceStatus.Unauthenticated:
                    throw new ApiHttpException(InvalidApiResponseCode.Unauthenticated, null);
                case ResourceStatus.Unauthorized:
                    throw new ApiHttpException(InvalidApiResponseCode.Unauthorized, null);
                case ResourceStatus.ResourceNotFound:
                    throw new ApiHttpException(InvalidApiResponseCode.ResourceNotFound, null);
                // A 400 reply is expected to carry an error model; an empty body raises
                // InvalidApiResponseException from GetErrorResponseModel instead of
                // ApiHttpException.
                case ResourceStatus.Exception:
                    throw new ApiHttpException(InvalidApiResponseCode.Exception, GetErrorResponseModel(json));
                // A 422 validation error is the only error status returned as a result, carrying
                // the parsed error model, instead of being thrown.
                case ResourceStatus.ValidationError:
                    return new ApiResult<T>(status, GetResourceLocation(message), GetErrorResponseModel(json));
                case ResourceStatus.Unknown:
                    throw new ApiHttpException(InvalidApiResponseCode.Unknown, GetErrorResponseModel(json));
                case ResourceStatus.NoContent:
                    return new ApiResult<T>(status, GetResourceLocation(message));
                case ResourceStatus.MethodNotAllowed:
                    throw new ApiHttpException(InvalidApiResponseCode.MethodNotAllowed, null);
                case ResourceStatus.NotAcceptable:
                    throw new ApiHttpException(InvalidApiResponseCode.NotAcceptable, null);
                case ResourceStatus.UnsupportedMediaType:
                    throw new ApiHttpException(InvalidApiResponseCode.UnsupportedMediaType, null);
                // Reached for Success, Created and Accepted, that is every 2xx code except 204.
                default:
                    T model;
                    if (typeof(T) == typeof(StringResponseModel))
                    {
                        // StringResponseModel gets the raw body text with no JSON parsing; the
                        // cast through object lets the concrete type be assigned to T.
                        model = (object)new StringResponseModel(json) as T;
                    }
                    else
                    {
                        model = JsonConvert.DeserializeObject<T>(json);
                        var response = model as IResponseModel;
                        // The null-conditional call skips validation when deserialization yields
                        // no object.
                        response?.Validate();
                    }

                    return new ApiResult<T>(status, GetResourceLocation(message), model);
            }
        }

        private ApiErrorResponseModel GetErrorResponseModel(string json)
        {
            if (string.IsNullOrEmpty(json)) throw new InvalidApiResponseException(InvalidApiResponseCode.ApiReturnedEmpty);

            var exception = JsonConvert.DeserializeObject<ApiErrorResponseModel>(json);
            exception.Validate();
            return exception;
        }

        public HttpRequestMessage GetHttpRequestMessage<I>(ApiHttpRequest<I> request)
            where I : ApiRequestModel
        {
            var message = new HttpRequestMessage(request.Link.Method.GetMethod(),
                FormatLocation(request.Link.Location));
            if (request.Payload != null) message.Content = new ByteArrayContent(request.Payload);

            foreach (var header in request.Headers)
            {
                // Content-Type belongs to the content headers, not the request headers, so it goes
                // on the content and is dropped when there is no payload.
                if (header.Key.Equals("Content-Type"))
                {
                    if (request.Payload != null) message.Content.Headers.Add(header.Key, header.Value);
                }
                else
                {
                    message.Headers.Add(header.Key, header.Value);
                }
            }

            // Each audit header is added only if the caller did not set it, so values in
            // request.Headers take precedence.
            if (!request.Headers.ContainsKey("X-AuditCallingAppName"))
                 message.Headers.Add("X-AuditCallingAppName", _config.ApplicationName);

            if (!request.Headers.ContainsKey("X-AuditCallingAppVersion"))
                message.Headers.Add("X-AuditCallingAppVersion", _config.ApplicationVersion);
          
            if (!request.Headers.ContainsKey("X-AuditSessionId"))
            {
                // The caller's session id is reused only for links with an authentication type
                // other than APIKey and a non-blank id; otherwise a new GUID is sent in the
                // 32-hex-digit N format.
                if (request.Link.AuthType.HasValue &&
                    request.Link.AuthType != AuthenticationType.APIKey &&
                    !string.IsNullOrWhiteSpace(request.SessionId))
                    message.Headers.Add("X-AuditSessionId", request.SessionId);
                else
                    message.Headers.Add("X-AuditSessionId", Guid.NewGuid().ToString("N"));
            }

            if (!request.Headers.ContainsKey("X-AuditRequestId"))
                message.Headers.Add("X-AuditRequestId", Guid.NewGuid().ToString("N"));
            
            return message;
        }

        public string GetResourceLocation(HttpResponseMessage message)
        {
            if (!message.Headers.Contains("Location"))
                return null;

            return message.Headers.GetValues("Location").First();
        }

        public string FormatLocation(string location)
        {
            if (!location.StartsWith("http", StringComparison.InvariantCulture))
                return $"{_config.BaseUrl.TrimEnd('/')}/{location.TrimStart('/')}";

            return location;
        }
    }
}
