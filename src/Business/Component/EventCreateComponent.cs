/*
 * Posts outbound events to the current identity's events endpoint. CreateEventAsync builds the
 * link from the session identity and obtains a verification-command token. For
 * verification-completed events it sends a CreateEventModel carrying that token in place of the
 * caller's model; other events are sent as given.
 */
namespace pribeRel.Business.Component
{
    using AutoMapper;
    using pribeRel.Business.Contract;
    using pribeRel.Business.Contract.Common;
    using pribeRel.Business.Contract.Common.Application;
    using pribeRel.Business.Contract.Common.Process;
    using pribeRel.Business.Contract.Component;
    using pribeRel.Business.Contract.Model;
    using pribeRel.Business.Repository;
    using System.Threading.Tasks;

    public class EventCreateComponent : BaseComponent, IEventCreateComponent
    {
        private readonly IApplication _application;

        private readonly ITokenServiceComponent _tokenServiceComponent;

        private readonly IRepository<OutboundEventModel, EventCreateBusinessResponseModel> _eventCreateEntityRepository;

        public EventCreateComponent(ITokenServiceComponent tokenServiceComponent,
            IApplication application,
            IMapper mapper,
            IRepository<OutboundEventModel, EventCreateBusinessResponseModel> eventCreateEntityRepository) : base(application, mapper)
        {
            _application = application;
            _tokenServiceComponent = tokenServiceComponent;
            _eventCreateEntityRepository = eventCreateEntityRepository;
        }

        public async Task<BusinessResult<EventCreateBusinessResponseModel>> CreateEventAsync(OutboundEventModel model)
        {
            var link = GetLink();
            // The token is requested before the event type is checked, so every call asks the
            // token component for one, whichever branch follows.
            var token = await _tokenServiceComponent.CreateAsync(BusinessTokenType.VerificationCommand);

            if (model.EventType == OutboundEventType.VerificationCompletedEvent)
            {
                // Only the correlation id and event type are carried over from the caller's model,
                // with the token added; the result is passed where the repository expects an
                // OutboundEventModel.
                CreateEventModel responseModel = new CreateEventModel(model.CorrelationId, model.EventType, token);
                return await _eventCreateEntityRepository.CreateAsync(responseModel, link);
            }
            else
            {
                return await _eventCreateEntityRepository.CreateAsync(model, link);
            }
        }

        private ResourceLink GetLink()
        {
            // The identity id is read from the authenticated session at call time, so the path
            // follows whichever identity is current; this is the v1 identities route, while device
            // creation uses v2.
            var pribeRel = _application.CurrentSession.AuthenticatedContext.Current.PribeRelentity.IdentityId;
            return new ResourceLink($"/api/v1/identities/{pribeRel}/events", "post", AuthenticationType.Credential, TargetType.Identities);
        }
    }
}
