/*
 * Runs one API call end to end: the request is cast to its HTTP form and logged, the base class
 * builds the message, the injected HTTP service sends it, and the base class turns the reply into
 * a typed result that is logged and returned.
 */
using System.Threading.Tasks;
using pribeRel.Services.Api.Contract;
using pribeRel.Services.Http.Contract;
using pribeRel.Services.Log.Contract;

namespace pribeRel.Services.Api.Http
{
    public class ApiService : BaseApiService, IApiService
    {
        private readonly IHttpService _httpService;
        private readonly ILogger _logger;

        public ApiService(IHttpService httpService, IHttpConfig config, ILogger logger) : base(config)
        {
            _httpService = httpService;
            _logger = logger;
        }

        /// <summary>
        /// Any request that is not an ApiHttpRequest&lt;I&gt; fails at the cast, and when
        /// GetHttpResponseAsync throws for an error status the response is never logged.
        /// </summary>
        public async Task<ApiResult<T>> SendAsync<I, T>(IApiRequest<I> apiRequest)
            where I : ApiRequestModel
            where T : class, IResponseModel
        {
            // cast to HTTP request
            var request = (ApiHttpRequest<I>)apiRequest;

            // log request
            request.Log(_logger);

            // get response
            var response = await _httpService.SendAsync(GetHttpRequestMessage(request));

            // evaluate response
            var result = await GetHttpResponseAsync<T>(response);

            // log response
            result.Log(_logger);

            // return result
            return result;
        }
    }
}
