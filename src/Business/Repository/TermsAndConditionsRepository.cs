/*
 * Reads terms-and-conditions resources with the unchanged readable base. It maps the API
 * TermsAndConditionsResponseModel to its business model through whichever gateway is injected.
 */
using AutoMapper;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Model;
using pribeRel.Services.Api.Contract.Model.Poi.TermsAndConditions;
using pribeRel.Services.Log.Contract;

namespace pribeRel.Business.Repository
{
    public class TermsAndConditionsRepository : ReadableEntityRepository<TermsAndConditionsBusinessResponseModel, TermsAndConditionsResponseModel>
    {
        public TermsAndConditionsRepository(IMapper mapper, ILogger logger, IAPIGateway anonymousApiGateway, IApplication application) : base(mapper, anonymousApiGateway, application, logger)
        {
        }
    }
}
