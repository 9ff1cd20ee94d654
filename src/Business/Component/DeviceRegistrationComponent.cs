/*
 * Keeps the device's server-side registration in step with the current push token, notification
 * setting, credential and identity. UpdateDeviceRegistrationAsync compares the live values from
 * the token provider and session with copies kept in secure storage. It then either creates a
 * registration under the user identity or updates the one at the stored device address.
 * SendRequestAsync is the single path to the repository: on success it rewrites the stored copies
 * and the device address, which the next comparison and the update link depend on.
 * DisableDeviceNotificationsAsync reuses that send path with notifications off, and the _updating
 * flag drops sends that overlap one still awaiting the repository.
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
    using pribeRel.Core.Exceptions;
    using pribeRel.Services.Api.Contract;
    using pribeRel.Services.Cache.Contract;
    using pribeRel.Services.Log.Contract;
    using pribeRel.Services.Notifications.Contract;
    using pribeRel.Services.OpenId.Contract;
    using pribeRel.Services.Storage.Contract;
    using System;
    using System.Threading.Tasks;
    using Xamarin.Essentials;

    public class DeviceRegistrationComponent : BaseComponent, IDeviceRegistrationComponent
    {
        /// <summary>
        /// Secure storage holds the last successfully sent token, notification state, credential
        /// address and identity id, plus a pending credential-registration key; every Has*Changed
        /// check reads from here.
        /// </summary>
        private readonly IStorage _secureStorage;

        private readonly IDevice _device;

        private readonly ITokenProviderService _tokenProviderService;

        /// <summary>
        /// Set only while SendRequestAsync awaits the repository; any other send arriving in that
        /// window returns without making a request.
        /// </summary>
        private bool _updating;

        private ILinkCreator _linkCreator;

        private readonly ILogger _logger;

        private readonly IRepository<IdentityDeviceModel, EmptyResponseModel> _deviceRegistrationEntityRepository;

        public DeviceRegistrationComponent(ILogger logger,
                                           IStorage secureStorage,
                                           IApplication application,
                                           ITokenProviderService tokenProviderService,
                                           IMapper mapper,
                                           ILinkCreator linkCreator,
                                           IRepository<IdentityDeviceModel, EmptyResponseModel> deviceRegistrationEntityRepository)
            : base(application, mapper)
        {
            _secureStorage = secureStorage;
            _device = application.Device;
            _tokenProviderService = tokenProviderService;
            _updating = false;
            _linkCreator = linkCreator;
            _logger = logger;
            _deviceRegistrationEntityRepository = deviceRegistrationEntityRepository;
        }

        public async Task UpdateDeviceRegistrationAsync(DeviceRegistrationModel deviceRegistration)
        {
            // The whole check-and-send runs through MainThread.InvokeOnMainThreadAsync, so the
            // token provider reads and storage comparisons happen on the UI thread.
            await MainThread.InvokeOnMainThreadAsync(async () =>
            {
                var notificationsEnabled = _tokenProviderService.NotificationsEnabled;
                var effectiveToken = _tokenProviderService.CurrentToken;

                // Returns early only when the credential is unchanged and none of the other three
                // triggers holds. Example: stored token equals current token, notification key
                // absent or matching, no pending key, and stored credential address equals
                // current, so nothing is sent. If any one of these differs, or the credential
                // changes on its own, a send follows.
                if (!(HasDeviceTokenStateChanged(effectiveToken) ||
                 HasPushNotificationEnableStateChanged(notificationsEnabled) ||
                     RequiresCredentialRegistration()) &&
                     !HasCredentialChanged())
                {
                    return;
                }

                // A device never registered, or whose stored identity is missing or differs from
                // the session identity, gets a POST to the identity's devices collection;
                // otherwise a PUT goes to the address saved from the last successful response.
                if (!_device.IsRegistered || HasIdentityChanged())
                {
                    await SendRequestAsync(deviceRegistration.Device, effectiveToken, notificationsEnabled, _tokenProviderService.TokenProvider, GetCreateLink(deviceRegistration.UserIdentity));
                }
                else
                {
                    await SendRequestAsync(deviceRegistration.Device, effectiveToken, notificationsEnabled, _tokenProviderService.TokenProvider, GetUpdateLink(_device.DeviceAddress));
                }
            });
        }

        /// <summary>
        /// Forwards to the toggle with false, which sends only when a stored notification state
        /// exists and does not already read false.
        /// </summary>
        public async Task DisableDeviceNotificationsAsync() => await ToggleDeviceNotificationsAsync(false);

        public void UnenrollFromNotifications() => _tokenProviderService.UnenrollFromNotifications();

        /// <summary>
        /// True when no credential address has been stored yet or the stored one differs from the
        /// session's current credential.
        /// </summary>
        private bool HasCredentialChanged()
        {
            var currentCredentialAddress = this.Application.CurrentSession.AuthenticatedContext.CurrentCredential.ResourceAddress;
            return !_secureStorage.HasKey(StorageKey.DeviceCredentialResourceAddress.ToString()) ||
                !currentCredentialAddress.Equals(_secureStorage.GetValue(StorageKey.DeviceCredentialResourceAddress.ToString()));
        }

        private bool HasIdentityChanged()
        {
            var currentIdentity = this.Application.CurrentSession.AuthenticatedContext.Current.PribeRelentity.IdentityId;
            return !_secureStorage.HasKey(StorageKey.DeviceIdentity.ToString()) || !currentIdentity.Equals(_secureStorage.GetValue(StorageKey.DeviceIdentity.ToString()));
        }

        /// <summary>
        /// True on first use (no stored token) or when the provider's current token differs from
        /// the stored one.
        /// </summary>
        private bool HasDeviceTokenStateChanged(string effectiveToken)
        {
            return !_secureStorage.HasKey(StorageKey.DeviceToken.ToString()) || !effectiveToken.Equals(_secureStorage.GetValue(StorageKey.DeviceToken.ToString()));
        }

        /// <summary>
        /// Only the presence of the key signals a pending update; its value is never read.
        /// </summary>
        private bool RequiresCredentialRegistration()
        {
            return _secureStorage.HasKey(StorageKey.DeviceRequireCredentialRegistrationUpdate.ToString());
        }

        private void MarkCredentialRegistered()
        {
            _secureStorage.DeleteKey(StorageKey.DeviceRequireCredentialRegistrationUpdate.ToString());
        }

        /// <summary>
        /// Unlike the other checks this is false when nothing is stored, so it never triggers a
        /// first registration. Values are compared as bool.ToString() text: stored "True" with
        /// notificationsEnabled false compares "False" to "True" and returns true.
        /// </summary>
        private bool HasPushNotificationEnableStateChanged(bool notificationsEnabled)
        {
            return _secureStorage.HasKey(StorageKey.DevicePushNotificationsEnabled.ToString()) && !notificationsEnabled.ToString().Equals(_secureStorage.GetValue(StorageKey.DevicePushNotificationsEnabled.ToString()));
        }

        private async Task ToggleDeviceNotificationsAsync(bool enabled)
        {
            // Sends only if a stored state exists and differs from the requested one and the
            // current context reports a system identity; it always targets the device's current
            // address, never the create link.
            if (HasPushNotificationEnableStateChanged(enabled) &&
                this.Application.CurrentSession.AuthenticatedContext.Current.HasSystemIdentity)
            {
                await SendRequestAsync(_device, _tokenProviderService.CurrentToken, enabled, _tokenProviderService.TokenProvider, GetUpdateLink(_device.DeviceAddress));
            }
        }

        private async Task SendRequestAsync(
            IDevice device,
            string token,
            bool notificationEnabled,
            string notificationTokenProvider,
            ResourceLink link)
        {
            // The request carries a single credential link from the current session and the
            // application version, alongside the device, provider, token and enabled flag.
            var request = new IdentityDeviceModel(
            device,
            notificationTokenProvider,
                token,
                notificationEnabled,
                new[] { GetCredentialLink() },
                this.Application.ApplicationMetaData.Version);

            if (_updating)
            {
                return;
            }

            _updating = true;

            try
            {
                var result = await _deviceRegistrationEntityRepository.CreateAsync(request, link);
                if (result.Successful)
                {
                    // Stores exactly what was sent, so the next UpdateDeviceRegistrationAsync sees
                    // no change until the token, setting, credential or identity moves again.
                    _secureStorage.SetValue(StorageKey.DevicePushNotificationsEnabled.ToString(), notificationEnabled.ToString());
                    _secureStorage.SetValue(StorageKey.DeviceToken.ToString(), token);
                    _secureStorage.SetValue(StorageKey.DeviceCredentialResourceAddress.ToString(), this.Application.CurrentSession.AuthenticatedContext.CurrentCredential.ResourceAddress);
                    _secureStorage.SetValue(StorageKey.DeviceIdentity.ToString(), this.Application.CurrentSession.AuthenticatedContext.Current.PribeRelentity.IdentityId);

                    // The returned location becomes the PUT target for later updates through
                    // GetUpdateLink.
                    _device.DeviceAddress = result.Response.ResourceLocation;

                    if (RequiresCredentialRegistration())
                    {
                        MarkCredentialRegistered();
                    }
                }
                else
                {
                    // A failed result only logs; stored values stay as they were, so the next
                    // update call finds the same differences and sends again.
                    _logger.Warning($"Device Registration failed with {result.Error.ErrorMessage.Description}", category: nameof(SendRequestAsync));
                }
            }
            catch (Exception e)
            {
                // Exceptions are logged and not rethrown, so callers see the same completion as on
                // success; a CodedException supplies its own code, anything else gets the fixed
                // default.
                _logger.Error($"Device Registration failed with {e.Message}", e, (e as CodedException)?.Code ?? "DRE000001", category: nameof(SendRequestAsync));
            }
            finally
            {
                // Cleared in finally so a failed result or an exception does not leave later sends
                // blocked.
                _updating = false;
            }
        }

        private ResourceLink GetCredentialLink()
        {
            return _linkCreator.CreateGetLink(this.Application.CurrentSession.AuthenticatedContext.CurrentCredential.ResourceAddress, AuthenticationType.Credential, TargetType.IdentityRequest);
        }

        private ResourceLink GetCreateLink(string userIdentity)
        {
            // Create link: POST under the given user identity, authenticated with the credential.
            return new ResourceLink($"/api/v2/identities/{userIdentity}/devices", "post", AuthenticationType.Credential, TargetType.Identities);
        }

        private ResourceLink GetUpdateLink(string deviceRegistrationLocation)
        {
            // Update link: PUT straight to the stored registration address.
            return new ResourceLink(deviceRegistrationLocation, "put", AuthenticationType.Credential, TargetType.Identities);
        }
    }
}
