/*
 * Base for repositories that create and delete server resources on top of the reading repository.
 * A business model is mapped to TApiRequest, sent through the gateway with the mapped link, and
 * the typed reply goes through ProcessApiResponseAsync with the reply's own location as current
 * resource. Gateway HTTP failures are rethrown as process errors from GetProcessErrorException.
 */
using AutoMapper;
using pribeRel.Business.Contract;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Business.Contract.Model;
using pribeRel.Services.Api.Contract;
using pribeRel.Services.Api.Contract.Model;
using pribeRel.Services.Log.Contract;
using System.Threading.Tasks;

namespace pribeRel.Business.Repository
{
    /// <summary>
    /// TApiRequest is what CreateAsync sends; DeleteAsync sends just the link and reads the same
    /// TApiResponseModel.
    /// </summary>
    public abstract class EntityRepository<TRequest, TResponse, TApiRequest, TApiResponseModel> : ReadableEntityRepository<TResponse, TApiResponseModel>, IRepository<TRequest, TResponse>
    where TRequest : class
    where TResponse : class, IBusinessApiResponseModel
    where TApiRequest : ApiRequestModel
    where TApiResponseModel : class, IResponseModel
    {
        /// <summary>
        /// The reading base takes the logger last, so the arguments are reordered here.
        /// </summary>
        protected EntityRepository(IMapper mapper,
                                   ILogger logger,
                                   IAPIGateway apiGateway,
                                   IApplication application) : base(mapper, apiGateway, application, logger)
        {
        }

        #region Protected Methods

        /// <summary>
        /// Creates the api request model
        /// </summary>
        /// <param name="model">request model</param>
        /// <returns>api request model</returns>
        protected virtual TApiRequest CreateApiRequestModel(TRequest model)
        {
            // CreateAsync builds its request through this hook, so an override changes every
            // create request of the subclass.
            return Mapper.Map<TApiRequest>(model);
        }

        /// <summary>
        /// Creates the api response model
        /// </summary>
        /// <param name="responseModel">response model</param>
        /// <returns>create response model</returns>
        protected virtual TResponse CreateApiResponseModel(TApiResponseModel responseModel)
        {
            return Mapper.Map<TResponse>(responseModel);
        }
        #endregion

        #region IRepository Implementation

        /// <inheritdoc cref="IRepository{TRequest,TResponse}.CreateAsync"/>
        public virtual async Task<BusinessResult<TResponse>> CreateAsync(TRequest model,
                                                                         ResourceLink resourceLink)
        {
            try
            {
                ApiResult<TApiResponseModel> result = await APIGateway.CreateRequestAsync<TApiRequest, TApiResponseModel>(CreateApiRequestModel(model), Mapper.Map<Services.Api.Contract.Model.Link>(resourceLink));
                // The reply's ResourceLocation, not the posted link, becomes the current resource
                // for processing.
                return await ProcessApiResponseAsync(result, result.ResourceLocation);
            }
            catch (ApiHttpException ex)
            {
                // Only ApiHttpException is translated; any other exception leaves unchanged.
                throw GetProcessErrorException(ex);
            }
        }

        /// <inheritdoc cref="IRepository{TRequest,TResponse}.DeleteAsync"/>
        public virtual async Task<BusinessResult<TResponse>> DeleteAsync(ResourceLink resourceLink)
        {
            try
            {
                ApiResult<TApiResponseModel> result = await APIGateway.DeleteRequestAsync<TApiResponseModel>(Mapper.Map<Services.Api.Contract.Model.Link>(resourceLink));

                // As with create, the delete reply is processed against its own ResourceLocation.
                return await ProcessApiResponseAsync(result, result.ResourceLocation);
            }
            catch (ApiHttpException ex)
            {
                throw GetProcessErrorException(ex);
            }
        }

        #endregion
    }
}
