/*
 * Every request here ends in SendAsync: it asks the token component for the token that the link's
 * authentication type needs, puts it in a header dictionary, and passes an ApiHttpRequest to the
 * API service. That request carries the link, the body and the current session's identity.
 * GetRequestAsync and DeleteRequestAsync make the same call, with a null body typed as
 * EmptyApiRequestModel, so nothing in this class sets them apart.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using pribeRel.Business.Contract;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Component;
using pribeRel.Services.Api.Contract;
using pribeRel.Services.Api.Contract.Model;

namespace pribeRel.Business
{
    /// <summary>
    /// the <see cref="APIGateway"/> sends each request through the <see cref="IApiService"/> in the current session,
    /// with the token the link's authentication type asks for as an "Authorization: Bearer" header:
    /// Certificate - the assurance token (issuing the credential),
    /// Credential, AccountAssured - the credential token,
    /// Bearer, Nonrepudiable - the access token of the OpenID log-in,
    /// Repudiable - the assertion signed with the credential;
    /// None, Anonymous or no authentication type - no token.
    /// </summary>
    public class APIGateway : IAPIGateway
    {
        private readonly IApiService _apiService;
        private readonly IApplication _application;
        private readonly ITokenServiceComponent _tokenServiceComponent;

        public APIGateway(IApiService apiService, IApplication application, ITokenServiceComponent tokenServiceComponent)
        {
            _apiService = apiService;
            _application = application;
            _tokenServiceComponent = tokenServiceComponent;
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
        /// Identical to GetRequestAsync: a null body and the same link, so any difference between a
        /// get and a delete is not made here.
        /// </summary>
        public Task<ApiResult<TResponseModel>> DeleteRequestAsync<TResponseModel>(Link link) where TResponseModel : class, IResponseModel
        {
            return SendAsync<EmptyApiRequestModel, TResponseModel>(null, link);
        }

        private async Task<ApiResult<TResponseModel>> SendAsync<TRequestModel, TResponseModel>(TRequestModel request, Link link)
            where TRequestModel : ApiRequestModel
            where TResponseModel : class, IResponseModel
        {
            // A new dictionary for each request, so a token from one call never reaches another;
            // with no token it stays empty.
            var headers = new Dictionary<string, string>();
            // The token is created again for every request, not kept between calls; if the token
            // component throws, the exception passes to the caller before anything is sent.
            var token = await GetTokenAsync(link.AuthType);
            // Null comes from the default case (None, Anonymous or no type); skipping it here
            // keeps a bare "Bearer " header off the request.
            if (!string.IsNullOrWhiteSpace(token))
            {
                headers.Add("Authorization", $"Bearer {token}");
            }

            // CurrentSession is read only after the token await finishes, so the request goes out
            // under the session that is current at that moment.
            return await _apiService.SendAsync<TRequestModel, TResponseModel>(
                new ApiHttpRequest<TRequestModel>(link, request, _application.CurrentSession.SessionIdentity, headers));
        }

        /// <summary>
        /// The parameter is nullable, and a link with no authentication type falls to the default
        /// case, like None and Anonymous.
        /// </summary>
        private async Task<string> GetTokenAsync(AuthenticationType? authenticationType)
        {
            switch (authenticationType)
            {
                case AuthenticationType.Certificate:
                    return await _tokenServiceComponent.CreateAsync(BusinessTokenType.AssuranceToken);
                case AuthenticationType.Credential:
                case AuthenticationType.AccountAssured:
                    return await _tokenServiceComponent.CreateAsync(BusinessTokenType.CredentialToken);
                case AuthenticationType.Bearer:
                case AuthenticationType.Nonrepudiable:
                    return await _tokenServiceComponent.CreateAsync(BusinessTokenType.AccessToken);
                case AuthenticationType.Repudiable:
                    return await _tokenServiceComponent.CreateAsync(BusinessTokenType.Assertion);
                default:
                    return null;
            }
        }
    }
}
