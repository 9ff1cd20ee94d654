/*
 * Posts a captured email through POIEntityRepository and returns the server's task reply as a
 * BusinessTaskResponseModel. Reply processing is replaced: failures found by CheckForFailures are
 * returned first, a POI reply updates the session process, a task reply with links refreshes the
 * session links, and the resource is then mapped to T.
 */
using System.Collections.Generic;
using System.Linq;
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
using pribeRel.Services.Api.Contract.Model.Poi;
using pribeRel.Services.Api.Contract.Model.Poi.Email;
using pribeRel.Services.Api.Contract.Model.Task;
using pribeRel.Services.Log.Contract;

namespace pribeRel.Business.Repository
{
    /// <summary>
    /// Provides the entity repository for capturing email
    /// </summary>
    public class EmailRepository : POIEntityRepository<CaptureEmailModel, BusinessTaskResponseModel, EmailRequestModel, TaskResponseModel>
    {
        public EmailRepository(IMapper mapper,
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
        /// Called with the reply and the resource being processed; the type switch decides which
        /// session update, if any, happens before mapping.
        /// </summary>
        protected override async Task<BusinessResult<T>> ProcessApiResponseAsync<T, E>(ApiResult<E> result, string currentResource)
        {
            BusinessResult<T> failedResult = await CheckForFailures<T, E>(result);

            // Any non-null result from CheckForFailures is returned as is, skipping both session
            // updates and the mapping.
            if (failedResult is object)
            {
                return failedResult;
            }
            
            switch (result.Resource)
            {
                case Services.Api.Contract.Model.Poi.PoiResponseModel poiResponseModel:
                    // The POI reply updates the process using both the reply's own location and
                    // the resource that was processed.
                    await UpdateProcessAsync(poiResponseModel, result.ResourceLocation, currentResource);
                    break;
                case TaskResponseModel taskResponse:
                    // A task with no links leaves the session links untouched.
                    if (taskResponse.Links.Any())
                    {
                        IEnumerable<ResourceLink> links = Mapper.Map<IEnumerable<ResourceLink>>(taskResponse.Links);

                        IProcess process = Application.CurrentSession.SessionProcess;

                        await UpdateLinks(process, links);
                    }

                    break;
            }
            // Resources of any other type skip both updates and are only mapped.
            return new BusinessResult<T>(Mapper.Map<T>(result.Resource));
        }
    }
}
