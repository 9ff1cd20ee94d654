/*
 * Keeps the device registered against the signed-in system identity. It subscribes to the
 * SystemAuthenticated event when constructed and registers on each identity update, and
 * HandleTokenChanged repeats the same registration on demand using the current session. In both
 * paths, registration happens only when the current identity has a system identity.
 */
using System.Diagnostics;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Common.Session;
using pribeRel.Business.Contract.Component;
using pribeRel.Business.Contract.Model;
using pribeRel.Presentation.Contract;
using pribeRel.Services.Event.Contract;
using pribeRel.Services.Log.Contract;

namespace pribeRel.Presentation
{
    public class TokenRegistrationManager : ITokenRegistrationManager
    {
        private readonly ILogger _logger;
        private readonly IApplication _application;
        private readonly IDeviceRegistrationComponent _deviceRegistrationComponent;
        private readonly IEventService _eventService;

        public TokenRegistrationManager(ILogger logger, IDeviceRegistrationComponent deviceRegistrationComponent, IApplication application, IEventService eventService)
        {
            _logger = logger;
            _deviceRegistrationComponent = deviceRegistrationComponent;
            _application = application;
            _eventService = eventService;
            // Register to monitor identity updates so the device can be automatically registered
            _logger.Debug( "Registering for identity updates", ".ctor");
            // Because the subscription is made in the constructor, identity updates reach this
            // instance from construction onward, with this instance as the subscriber.
            _eventService.Subscribe<IAuthenticationContext>( this, EventKey.SystemAuthenticated, OnIdentityUpdated, true );
        }

        public void HandleTokenChanged()
        {
            // A null Current makes the ?. yield null, and ?? false turns that into no
            // registration, so only a present system identity triggers the update.
            if (_application.CurrentSession.AuthenticatedContext.Current?.HasSystemIdentity ?? false)
            {
                var model = new DeviceRegistrationModel(_application.CurrentSession.AuthenticatedContext.Current.PribeRelentity.IdentityId, _application.Device);
                _deviceRegistrationComponent.UpdateDeviceRegistrationAsync(model);
            }
        }

        private void OnIdentityUpdated(IAuthenticationContext authenticationContext)
        {
            _logger.Debug("Received identity update.", nameof(OnIdentityUpdated));
            if (authenticationContext.Current?.HasSystemIdentity ?? false)
            {
                _logger.Debug("Got a system identity. Registering device.", nameof(OnIdentityUpdated));
                // The registration model pairs the identity's IdentityId with the application's
                // device, the same pairing HandleTokenChanged builds from the session.
                var model = new DeviceRegistrationModel(authenticationContext.Current.PribeRelentity.IdentityId, _application.Device);
                _deviceRegistrationComponent.UpdateDeviceRegistrationAsync(model);
            }
        }
    }
}
