using AutoMapper;
using pribeRel.Business.Contract;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Model;
using pribeRel.Business.Contract.Model.Variation;
using pribeRel.Business.Identity;
using pribeRel.Business.Specification.Link.Variation;
using pribeRel.Services.Api.Contract;
using pribeRel.Services.Api.Contract.Model.Task;
using pribeRel.Services.Log.Contract;
using System.Threading.Tasks;

namespace pribeRel.Business.Repository
{
    /// <summary>
    /// Provides the base class for document repositories
    /// </summary>
    /// <typeparam name="TRequest">business request model</typeparam>
    /// <typeparam name="TResponse">business response model</typeparam>
    /// <typeparam name="TApiRequest">api request model</typeparam>
    /// <typeparam name="TApiResponseModel">api response model</typeparam>
    public abstract class DocumentEntityRepository<TRequest, TResponse, TApiRequest, TApiResponseModel> : AsynchronousEntityRepository<TRequest, TResponse, TApiRequest, TApiResponseModel, TaskResponseModel>
        where TRequest : class
        where TResponse : class, IBusinessResponseModel
        where TApiRequest : ApiRequestModel
        where TApiResponseModel : class, IResponseModel
    {
        /// <summary>
        /// Documents are polled with the plain TaskResponseModel as their task model.
        /// </summary>
        protected DocumentEntityRepository(IMapper mapper,
                                           ILogger logger,
                                           IAPIGateway apiGateway,
                                           IApplication application,
                                           GetVariationOptionsSpecification variationProcessSpecification,
                                           IReadableRepository<VariationsBusinessResponseModel> variationOptionsRepository,
                                           IIdentityManager identityManager)
            : base(mapper, logger, apiGateway, application, variationProcessSpecification, variationOptionsRepository, identityManager)
        {
        }

        /// <summary>
        /// A document the server did not verify: an error result with the server's messages, which the state shows on the form
        /// </summary>
        /// <param name="taskResponseModel">The failed task</param>
        /// <returns>Asynchronous business result</returns>
        protected override Task<BusinessResult<TResponse>> HandleFailedScenario(BusinessResult<BusinessTaskResponseModel> taskResponseModel)
        {
            // This returns an error result instead of throwing, so ProcessTaskResponseAsync and
            // CreateAsync hand the server's messages and links back to the caller. Response is
            // read directly because error results were already returned before the Failed branch
            // was reached.
            return Task.FromResult(new BusinessResult<TResponse>(new BusinessErrorModel(taskResponseModel.Response.Messages,
                                                                                        taskResponseModel.Response.Links)));
        }
    }
}
