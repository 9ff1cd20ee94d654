/*
 * Repository for the email clone step: it sends an EmptyApiRequestModel built from
 * EmptyRequestModel and reads the reply as a TaskResponseModel, exposed to callers as a
 * BusinessTaskResponseModel. All request and reply handling is POIEntityRepository's, unchanged;
 * unlike EmailRepository, a task reply here gets the default processing.
 */
using AutoMapper;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Model;
using pribeRel.Business.Contract.Model.Variation;
using pribeRel.Business.Identity;
using pribeRel.Business.Specification.Link.Variation;
using pribeRel.Services.Api.Contract.Model;
using pribeRel.Services.Api.Contract.Model.Task;
using pribeRel.Services.Log.Contract;

namespace pribeRel.Business.Repository
{
    /// <summary>
    /// Provides the entity repository for clone email
    /// </summary>
    public class EmailTaskCloneRepository : POIEntityRepository<EmptyRequestModel, BusinessTaskResponseModel, EmptyApiRequestModel, TaskResponseModel>
    {
        /// <summary>
        /// Forwards the dependencies to POIEntityRepository and adds nothing else.
        /// </summary>
        public EmailTaskCloneRepository(IMapper mapper,
                                        ILogger logger,
                                        IAPIGateway apiGateway,
                                        IApplication application,
                                        GetVariationOptionsSpecification variationProcessSpecification,
                                        IReadableRepository<VariationsBusinessResponseModel> variationsRepository,
                                        IIdentityManager identityManager)
            : base(mapper, logger, apiGateway, application, variationProcessSpecification, variationsRepository, identityManager)
        {
        }
    }
}
