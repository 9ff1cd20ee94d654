/*
 * Handles the POI registration steps through the shared POIEntityRepository flow. Failures that
 * carry a next link come back as error results with links, and failures without one throw
 * RecoverableDeadEndError.
 */
using AutoMapper;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Model;
using pribeRel.Business.Contract.Model.Variation;
using pribeRel.Business.Identity;
using pribeRel.Business.Specification.Link.Variation;
using pribeRel.Services.Api.Contract;
using pribeRel.Services.Api.Contract.Model.Poi.Register;
using pribeRel.Services.Log.Contract;

namespace pribeRel.Business.Repository
{
    /// <summary>
    /// Repository for registration process operation (start/resume/previous)
    /// </summary>
    public class PoiRegistrationProcessRepository :
    POIEntityRepository<StartPoiModel, PoiResponseModel, RegisterPOIRequestModel, RegisterPOIResponseModel>
    {
        /// <summary>
        /// POIEntityRepository keeps the variation repository and identity manager, and it uses
        /// them to refresh variation links whenever the process links are updated.
        /// </summary>
        public PoiRegistrationProcessRepository(IMapper mapper,
            ILogger logger,
            IAPIGateway apiGateway,
            IApplication application, GetVariationOptionsSpecification variationProcessSpecification,
            IReadableRepository<VariationsBusinessResponseModel> variationsRepository,
            IIdentityManager identityManager) : base(mapper,
                logger,
                apiGateway,
                application, variationProcessSpecification, variationsRepository, identityManager)
        {
        }
    }
}
