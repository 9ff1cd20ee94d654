/*
 * Reads the POI for the email task step: an empty request (EmptyRequestModel to
 * EmptyApiRequestModel) goes out, and the GetPoiResponseModel that comes back maps to the business
 * PoiResponseModel. Every step is inherited from POIEntityRepository without change.
 */
using AutoMapper;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Model;
using pribeRel.Business.Contract.Model.Variation;
using pribeRel.Business.Identity;
using pribeRel.Business.Specification.Link.Variation;
using pribeRel.Services.Api.Contract.Model;
using pribeRel.Services.Api.Contract.Model.Poi.GetPoi;
using pribeRel.Services.Log.Contract;

namespace pribeRel.Business.Repository
{
    /// <summary>
    /// Provides the entity repository for email task get poi
    /// </summary>
    public class EmailTaskRepository : POIEntityRepository<EmptyRequestModel, PoiResponseModel, EmptyApiRequestModel, GetPoiResponseModel>
    {
        /// <summary>
        /// Takes the same seven dependencies as the other POI repositories and forwards them in
        /// order.
        /// </summary>
        public EmailTaskRepository(IMapper mapper,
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
