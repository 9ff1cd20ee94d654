/*
 * Creates outbound events through the plain EntityRepository create path, mapping
 * OutboundEventModel to EventCreateRequestModel and the EventCreateResponseModel reply to
 * EventCreateBusinessResponseModel.
 */
using AutoMapper;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Model;
using pribeRel.Services.Api.Contract;
using pribeRel.Services.Api.Contract.Model.Event;
using pribeRel.Services.Log.Contract;

namespace pribeRel.Business.Repository
{
    public class EventCreateEntityRepository : EntityRepository<OutboundEventModel, EventCreateBusinessResponseModel, EventCreateRequestModel, EventCreateResponseModel>
    {

        /// <summary>
        /// Needs only the four base dependencies, with no variation or identity services.
        /// </summary>
        public EventCreateEntityRepository(IMapper mapper,
                                           ILogger logger,
                                           IAPIGateway apiGateway,
                                           IApplication application)
            : base(mapper, logger, apiGateway, application)
        {
        }
    }
}
