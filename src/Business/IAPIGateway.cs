using pribeRel.Services.Api.Contract;
using pribeRel.Services.Api.Contract.Model;
using System.Threading.Tasks;

namespace pribeRel.Business
{
    /// <summary>
    /// this interface defines the <see cref="IAPIGateway"/>
    /// this layer is responsible for all 3rd-party inbound (generic / pass-through)
    /// API requests.  It also orchestrates the integration of the 3rd-party API request
    /// data and the common identity management layer.
    /// </summary>
    public interface IAPIGateway
    {
        /// <summary>
        /// make an HTTP GET request
        /// </summary>
        /// <typeparam name="TResponseModel">the type of the expected response model</typeparam>
        /// <param name="link">a <see cref="Link"/> defining the request parameters</param>
        /// <returns>model</returns>
        Task<ApiResult<TResponseModel>> GetRequestAsync<TResponseModel>(Link link) where TResponseModel : class, IResponseModel;

        /// <summary>
        /// make an HTTP POST request
        /// </summary>
        /// <typeparam name="TRequestModel">the type of the request model</typeparam>
        /// <typeparam name="TResponseModel">the type of the expected response model</typeparam>
        /// <param name="request">the request model</param>
        /// <param name="link">a <see cref="Link"/> defining the request parameters</param>
        /// <returns>model</returns>
        Task<ApiResult<TResponseModel>> CreateRequestAsync<TRequestModel, TResponseModel>(TRequestModel request, Link link)
            where TRequestModel : ApiRequestModel
            where TResponseModel : class, IResponseModel;

        /// <summary>
        /// make an HTTP DELETE request
        /// </summary>
        /// <typeparam name="TResponseModel">the type of the expected response model</typeparam>
        /// <param name="link">a <see cref="Link"/> defining the request parameters</param>
        /// <returns>model</returns>
        Task<ApiResult<TResponseModel>> DeleteRequestAsync<TResponseModel>(Link link) where TResponseModel : class, IResponseModel;
    }
}
