/*
 * Posts an outbound event for the signed-in identity to that identity's events endpoint. A fresh
 * access token is requested for every event. Only UpdateAttribute events carry that token, sent in
 * a rebuilt model holding just the correlation id, event type and token; other event types are
 * sent as given.
 */
using AutoMapper;
using pribeRel.Business.Contract;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Business.Contract.Component;
using pribeRel.Business.Contract.Model;
using pribeRel.Business.Repository;
using System;
using System.Threading.Tasks;

namespace pribeRel.Business.Component
{
    public class OutboundEventComponent : BaseComponent, IOutboundEventComponent
    {
        private readonly IApplication _application;
        private readonly ITokenServiceComponent _tokenServiceComponent;
        private readonly IRepository<OutboundEventModel, EventCreateBusinessResponseModel> _eventCreateEntityRepository;

        public OutboundEventComponent(ITokenServiceComponent tokenServiceComponent, IApplication application, IMapper mapper,
            IRepository<OutboundEventModel, EventCreateBusinessResponseModel> eventCreateEntityRepository) : base(application, mapper)
        {
            _application = application;
            _tokenServiceComponent = tokenServiceComponent;
            _eventCreateEntityRepository = eventCreateEntityRepository;
        }

        /// <summary>
        /// Needs a logged-in session, because GetLink reads the current principal's identity
        /// directly.
        /// </summary>
        public async Task<BusinessResult<EventCreateBusinessResponseModel>> CreateEventAsync(OutboundEventModel model)
        {
            // Get the link and access token.
            var link = GetLink();
            var accessToken = await _tokenServiceComponent.CreateAsync(BusinessTokenType.AccessToken);

            if (model.EventType == OutboundEventType.UpdateAttribute)
            {
                // CreateEventModel goes through the same OutboundEventModel repository; fields of
                // the incoming model other than these three are not passed on.
                var createEventModel = new CreateEventModel(model.CorrelationId, model.EventType, accessToken);
                return await _eventCreateEntityRepository.CreateAsync(createEventModel, link);
            }

            return await _eventCreateEntityRepository.CreateAsync(model, link);
        }
        
        /// <summary>
        /// For identity id abc this yields /api/v1/identities/abc/events, with method post and
        /// bearer authentication against the API target.
        /// </summary>
        private ResourceLink GetLink()
        {
            var identityId = _application.CurrentSession.AuthenticatedContext.Current.PribeRelentity.IdentityId;
            var link = new ResourceLink($"/api/v1/identities/{identityId}/events", "post", AuthenticationType.Bearer, TargetType.Api);
            return link;
        }
    }
}
