/*
 * Base for document repositories whose successful submission also moves the session process
 * forward. CreateAsync runs the full document create-and-poll flow and, only when the result is
 * successful, updates the process from the response links against the session's current resource.
 * Error results are returned untouched and exceptions from the flow pass through.
 */
using System.Threading.Tasks;
using AutoMapper;
using pribeRel.Business.Contract;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Business.Contract.Model;
using pribeRel.Business.Contract.Model.Variation;
using pribeRel.Business.Identity;
using pribeRel.Business.Specification.Link.Variation;
using pribeRel.Services.Api.Contract;
using pribeRel.Services.Log.Contract;

namespace pribeRel.Business.Repository
{
    /// <summary>
    /// Provides the base class for link document repositories
    /// </summary>
    /// <typeparam name="TRequest">business request model</typeparam>
    /// <typeparam name="TResponse">business response model</typeparam>
    /// <typeparam name="TApiRequest">api request model</typeparam>
    /// <typeparam name="TApiResponseModel">api response model</typeparam>
    public abstract class LinkingDocumentRepository<TRequest, TResponse, TApiRequest, TApiResponseModel> : DocumentEntityRepository<TRequest, TResponse, TApiRequest, TApiResponseModel>
        where TRequest : class
        where TResponse : class, IBusinessResponseModel
        where TApiRequest : ApiRequestModel
        where TApiResponseModel : class, IResponseModel
    {
        /// <summary>
        /// Public on an abstract class, so in effect only derived repositories can call it.
        /// </summary>
        public LinkingDocumentRepository(IMapper mapper,
                                         ILogger logger,
                                         IAPIGateway apiGateway,
                                         IApplication application,
                                         GetVariationOptionsSpecification variationProcessSpecification,
                                         IReadableRepository<VariationsBusinessResponseModel> variationOptionsRepository,
                                         IIdentityManager identityManager)
            : base(mapper, logger, apiGateway, application, variationProcessSpecification, variationOptionsRepository, identityManager)
        {
        }

        /// <inheritdoc cref="IRepository{TRequest,TResponse}.CreateAsync"/>
        public override async Task<BusinessResult<TResponse>> CreateAsync(TRequest model, ResourceLink resourceLink)
        {
            // The base call finishes all polling first, so the links used below come from the
            // final response.
            BusinessResult<TResponse> result = await base.CreateAsync(model, resourceLink);

            if (result.Successful)
            {
                // Read after polling, so it includes any change the task flow made, such as the
                // '/empty' resource set for Pass with MatchNotMade.
                string submittedResource = Application.CurrentSession.SessionProcess.CurrentResource;
                await UpdateProcessAsync(result.Response.Links, submittedResource);
            }

            // The same result is returned whether or not the process was updated.
            return result;
        }
    }
}
