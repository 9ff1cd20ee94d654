/*
 * Serves the signed-in device's event queue by fetching the next queued event or deleting one.
 * Both public methods run the same two guards in the same order: first that an authenticated
 * principal exists, then that the device is registered. When a guard fails, the method returns a
 * completed task holding an error result and never calls the repository. Once both guards pass,
 * each method hands a link to the shared event repository and returns that repository's task
 * unchanged.
 */
using AutoMapper;
using pribeRel.Business.Contract;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Business.Contract.Component;
using pribeRel.Business.Contract.Model;
using pribeRel.Business.Repository;
using System.Linq;
using System.Threading.Tasks;

namespace pribeRel.Business.Component
{
    public class EventComponent : BaseComponent, IEventComponent
    {
        private readonly IApplication _application;
        /// <summary>
        /// One repository serves both operations, and neither method builds a request model for it;
        /// they only pass links.
        /// </summary>
        private readonly IRepository<EmptyRequestModel, InboundEventModel> _eventRepository;

        public EventComponent(IApplication application, IMapper mapper,
            IRepository<EmptyRequestModel, InboundEventModel> eventRepository) : base(application, mapper)
        {
            _application = application;
            _eventRepository = eventRepository;
        }

        /// <summary>
        /// Deletes an event using the delete link carried on the model rather than one built here,
        /// so the model is only read after both guards have passed.
        /// </summary>
        public Task<BusinessResult<InboundEventModel>> DeleteEventAsync(InboundEventModel model)
        {
            // Unable to proceed without an authenticated context
            if (_application.CurrentSession.AuthenticatedContext.Current == null)
            {
                // The error result carries one message coded InvalidEventQueueRequest and no
                // resource links; because this check runs first, a session with neither a
                // principal nor a registered device reports the principal error.
                return Task.FromResult(
                    new BusinessResult<InboundEventModel>(
                        new BusinessErrorModel(
                            new[]
                            {
                                new Message(
                                    BusinessExceptionCode.InvalidEventQueueRequest.ToString(),
                                    "Error",
                                    "Invalid authenticated context for getting events",
                                    "There is no pribeRel principal available for fetching the next event")
                            }, Enumerable.Empty<ResourceLink>())));
            }

            // Device must be registered before fetching the next event
            if (!_application.Device.IsRegistered)
            {
                return Task.FromResult(
                    new BusinessResult<InboundEventModel>(
                        new BusinessErrorModel(
                            new[]
                            {
                                new Message(
                                    BusinessExceptionCode.InvalidEventQueueRequest.ToString(),
                                    "Error",
                                    "Device is not registered",
                                    "Unable to retrieve the next event without device being registered")
                            }, Enumerable.Empty<ResourceLink>())));
            }

            return _eventRepository.DeleteAsync(model.DeleteEventLink);
        }
        
        /// <summary>
        /// Not async: it returns the repository's task directly, so the result or fault of the GET
        /// reaches the caller unchanged.
        /// </summary>
        public Task<BusinessResult<InboundEventModel>> GetNextEventAsync()
        {
            // Unable to proceed without an authenticated context
            if (_application.CurrentSession.AuthenticatedContext.Current == null)
            {
                return Task.FromResult(
                    new BusinessResult<InboundEventModel>(
                        new BusinessErrorModel(
                            new[]
                            {
                                new Message(
                                    BusinessExceptionCode.InvalidEventQueueRequest.ToString(),
                                    "Error",
                                    "Invalid authenticated context for getting events",
                                    "There is no pribeRel principal available for fetching the next event")
                            }, Enumerable.Empty<ResourceLink>())));
            }

            // Device must be registered before fetching the next event
            if (!_application.Device.IsRegistered)
            {
                return Task.FromResult(
                    new BusinessResult<InboundEventModel>(
                        new BusinessErrorModel(
                            new[]
                            {
                                new Message(
                                    BusinessExceptionCode.InvalidEventQueueRequest.ToString(),
                                    "Error",
                                    "Device is not registered",
                                    "Unable to retrieve the next event without device being registered")
                            }, Enumerable.Empty<ResourceLink>())));
            }

            // The link is built only after the guards because GetLink reads the current principal
            // and the device without null checks of its own.
            var link = GetLink();
            return _eventRepository.GetAsync(link);
        }

        /// <summary>
        /// Builds the GET link for this device's own queue from the principal's identity id and the
        /// device identifier, marked for bearer authentication against the API target; for example,
        /// identity id abc and device d7 give
        /// /api/v1/identities/abc/devices/d7/eventqueue?action=visit.
        /// </summary>
        private ResourceLink GetLink()
        {
            var identityId = _application.CurrentSession.AuthenticatedContext.Current.PribeRelentity.IdentityId;
            var deviceId = _application.Device.DeviceIdentifier;

            var link = new ResourceLink($"/api/v1/identities/{identityId}/devices/{deviceId}/eventqueue?action=visit",
                "get", AuthenticationType.Bearer, TargetType.Api);
            return link;
        }
    }
}
