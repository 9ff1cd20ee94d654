/*
 * Offers the same three request methods as APIGateway, each ending in one SendAsync. That method
 * builds the ApiHttpRequest from the link, the body and the current session's identity only. It
 * never reads link.AuthType and has no header dictionary or token lookup, so the same link sends
 * no Authorization header here.
 */
using System.Threading.Tasks;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Services.Api.Contract;
using pribeRel.Services.Api.Contract.Model;

namespace pribeRel.Business
{
    /// <summary>
    /// the <see cref="AnonymousAPIGateway"/> sends each request through the <see cref="IApiService"/> in the
    /// current session, and never with a credential, whatever the link's authentication type.
    /// </summary>
    public class AnonymousAPIGateway : IAPIGateway
    {
        private readonly IApiService _apiService;
        private readonly IApplication _application;

        public AnonymousAPIGateway(IApiService apiService, IApplication application)
        {
            _apiService = apiService;
            _application = application;
        }

        public Task<ApiResult<TResponseModel>> GetRequestAsync<TResponseModel>(Link link) where TResponseModel : class, IResponseModel
        {
            return SendAsync<EmptyApiRequestModel, TResponseModel>(null, link);
        }

        public Task<ApiResult<TResponseModel>> CreateRequestAsync<TRequestModel, TResponseModel>(TRequestModel request, Link link)
            where TRequestModel : ApiRequestModel
            where TResponseModel : class, IResponseModel
        {
            return SendAsync<TRequestModel, TResponseModel>(request, link);
        }

        /// <summary>
        /// Same call as GetRequestAsync: a null body typed as EmptyApiRequestModel.
        /// </summary>
        public Task<ApiResult<TResponseModel>> DeleteRequestAsync<TResponseModel>(Link link) where TResponseModel : class, IResponseModel
        {
            return SendAsync<EmptyApiRequestModel, TResponseModel>(null, link);
        }

        /// <summary>
        /// Not async: the service's task is returned directly, because nothing has to be awaited
        /// before sending, and the session is read as soon as the method is called.
        /// </summary>
        private Task<ApiResult<TResponseModel>> SendAsync<TRequestModel, TResponseModel>(TRequestModel request, Link link)
            where TRequestModel : ApiRequestModel
            where TResponseModel : class, IResponseModel
        {
            return _apiService.SendAsync<TRequestModel, TResponseModel>(
                new ApiHttpRequest<TRequestModel>(link, request, _application.CurrentSession.SessionIdentity));
        }
    }
}
