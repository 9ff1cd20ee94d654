/*
 * Binds EntityRepository to a single variation option request with empty request models, adding no
 * behaviour beyond the base.
 */
using AutoMapper;
using pribeRel.Business.Contract;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Model;
using pribeRel.Business.Specification.Link.Variation;
using pribeRel.Services.Api.Contract;
using pribeRel.Services.Api.Contract.Model;
using pribeRel.Services.Api.Contract.Model.Identity.Variation;
using pribeRel.Services.Log.Contract;

namespace pribeRel.Business.Repository
{
    /// <summary>
    /// Two types share the name VariationResponseModel, so the business model and the API model are
    /// written fully qualified.
    /// </summary>
    public class VariationOptionRepository
        : EntityRepository<EmptyRequestModel, Contract.Model.VariationResponseModel, EmptyApiRequestModel, Services.Api.Contract.Model.Identity.Variation.VariationResponseModel>        
    {
        public VariationOptionRepository(IMapper mapper, ILogger logger, IAPIGateway apiGateway, IApplication application) : base(mapper, logger, apiGateway, application)
        {
        }

    }
}
