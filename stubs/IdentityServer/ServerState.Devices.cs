// Stand-in for the identity server's device registry and event queues (what a real server pushes to the phone and keeps
// for it to collect): the devices each identity registered, with the credential they hold, one queue of events a device
// (log-in requests, credential renewals), and the answers the app sends back (outbound events).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;

namespace IdentityServer
{
    /// <summary>A link an event carries (013 Link).</summary>
    public class EventLink
    {
        public EventLink(string location, string method, string authType, string targetType)
        {
            Location = location;
            Method = method;
            AuthType = authType;
            TargetType = targetType;
        }

        public string Location { get; }

        public string Method { get; }

        public string AuthType { get; }

        public string TargetType { get; }
    }

    /// <summary>A device an identity registered (013 IdentityDeviceRequestModel).</summary>
    public class Device
    {
        public string Id { get; set; }

        public string IdentityId { get; set; }

        public string Name { get; set; }

        public string ApplicationVersion { get; set; }

        public string NotificationToken { get; set; }

        public bool PushEnabled { get; set; }

        /// <summary>The credential the device holds (from the credential token it registered with).</summary>
        public string CredentialId { get; set; }

        public List<DeviceEvent> Queue { get; } = new List<DeviceEvent>();

        public string Path => "/api/v2/identities/" + IdentityId + "/devices/" + Id;

        public string QueuePath => "/api/v1/identities/" + IdentityId + "/devices/" + Id + "/eventqueue";
    }

    /// <summary>An event waiting in a device's queue (013 EventResponseModel).</summary>
    public class DeviceEvent
    {
        public ulong EventId { get; set; }

        public string CorrelationId { get; set; }

        public string EventType { get; set; }

        /// <summary>Queued, Reserved (given to the device, not yet removed), Handled.</summary>
        public string Status { get; set; }

        public DateTime CreatedDate { get; set; }

        public DateTime? FinalisedDate { get; set; }

        public DateTime ExpiryDate { get; set; }

        public DateTime? ReservedUntil { get; set; }

        public string ReferenceCode { get; set; }

        public bool ValidateReferenceCode { get; set; }

        /// <summary>The service a log-in request is for (not part of the app's model; printed).</summary>
        public string ServiceName { get; set; }

        public List<EventLink> Links { get; } = new List<EventLink>();
    }

    /// <summary>A log-in request an operator raised, waiting for the person's answer.</summary>
    public class LoginRequest
    {
        public string CorrelationId { get; set; }

        public string IdentityId { get; set; }

        public string ServiceName { get; set; }

        /// <summary>The 4-digit code of the request (the app shows it, or asks for it).</summary>
        public string ReferenceCode { get; set; }

        /// <summary>Whether the person must type the code (the service showed it) rather than match it.</summary>
        public bool MustTypeCode { get; set; }

        /// <summary>When the request lapses: an answer after it is refused.</summary>
        public DateTime Expires { get; set; }

        /// <summary>Null while waiting; then AuthenticationAccepted or AuthenticationRejected.</summary>
        public string Answer { get; set; }
    }

    public partial class ServerState
    {
        private readonly object _deviceLock = new object();
        private readonly Dictionary<string, Device> _devices = new Dictionary<string, Device>();
        private readonly Dictionary<string, LoginRequest> _loginRequests = new Dictionary<string, LoginRequest>();
        private ulong _lastEventId;

        /// <summary>How long a log-in request waits for its answer.</summary>
        public TimeSpan LoginRequestLifetime { get; set; } = TimeSpan.FromMinutes(5);

        /// <summary>How long an event given to a device stays out of the queue's next visits unless it is removed.</summary>
        public TimeSpan EventReservation { get; set; } = TimeSpan.FromMinutes(5);

        public Device RegisterDevice(string identityId, string credentialId)
        {
            var device = new Device { Id = NewId(), IdentityId = identityId, CredentialId = credentialId };
            lock (_deviceLock)
            {
                _devices[device.Id] = device;
            }

            return device;
        }

        public Device FindDevice(string identityId, string deviceId)
        {
            lock (_deviceLock)
            {
                return deviceId != null && _devices.TryGetValue(deviceId, out var device) && device.IdentityId == identityId ? device : null;
            }
        }

        public IReadOnlyList<Device> DevicesOf(string identityId)
        {
            lock (_deviceLock)
            {
                return _devices.Values.Where(d => d.IdentityId == identityId).ToList();
            }
        }

        /// <summary>
        /// Queues an event for the identity's devices that hold the credential (all its devices when credentialId is null
        /// or none holds it). Each copy gets a Remove link to itself besides the links given. The number of devices.
        /// </summary>
        public int QueueDeviceEvent(string identityId, string credentialId, string eventType, string correlationId,
            IEnumerable<EventLink> links, TimeSpan? lifetime = null, string referenceCode = null, bool validateReferenceCode = false,
            string serviceName = null)
        {
            lock (_deviceLock)
            {
                var devices = _devices.Values.Where(d => d.IdentityId == identityId).ToList();
                var holding = devices.Where(d => credentialId != null && d.CredentialId == credentialId).ToList();
                if (holding.Any())
                {
                    devices = holding;
                }

                var now = DateTime.UtcNow;
                foreach (var device in devices)
                {
                    var deviceEvent = new DeviceEvent
                    {
                        EventId = ++_lastEventId,
                        CorrelationId = correlationId,
                        EventType = eventType,
                        Status = "Queued",
                        CreatedDate = now,
                        ExpiryDate = now.Add(lifetime ?? TimeSpan.FromDays(7)),
                        ReferenceCode = referenceCode,
                        ValidateReferenceCode = validateReferenceCode,
                        ServiceName = serviceName
                    };
                    deviceEvent.Links.AddRange(links ?? Enumerable.Empty<EventLink>());
                    deviceEvent.Links.Add(new EventLink(device.QueuePath + "/" + deviceEvent.EventId, "delete", "Bearer", "Remove"));
                    device.Queue.Add(deviceEvent);
                }

                return devices.Count;
            }
        }

        /// <summary>
        /// A visit of the device's queue: the oldest event that has not expired and is not reserved by an earlier visit,
        /// now reserved for a while; null when there is none.
        /// </summary>
        public DeviceEvent VisitQueue(Device device)
        {
            lock (_deviceLock)
            {
                var now = DateTime.UtcNow;
                device.Queue.RemoveAll(e => e.ExpiryDate <= now);
                var next = device.Queue.FirstOrDefault(e => e.ReservedUntil == null || e.ReservedUntil <= now);
                if (next != null)
                {
                    next.Status = "Reserved";
                    next.ReservedUntil = now.Add(EventReservation);
                }

                return next;
            }
        }

        /// <summary>Removes the event from the device's queue: the event, handled; null when it is not in the queue.</summary>
        public DeviceEvent RemoveEvent(Device device, ulong eventId)
        {
            lock (_deviceLock)
            {
                var deviceEvent = device.Queue.FirstOrDefault(e => e.EventId == eventId);
                if (deviceEvent == null)
                {
                    return null;
                }

                device.Queue.Remove(deviceEvent);
                deviceEvent.Status = "Handled";
                deviceEvent.FinalisedDate = DateTime.UtcNow;
                return deviceEvent;
            }
        }

        /// <summary>
        /// Asks the identity's devices to approve a log-in to the service: an AuthenticationRequired event with a 4-digit
        /// reference code. With a code given, the service showed it to the person, who must type it in the app; without, the
        /// server makes one, which the app shows for the person to match with the service's screen. The request, or null
        /// when the identity has no device.
        /// </summary>
        public LoginRequest RequestLogin(string identityId, string serviceName, string referenceCode)
        {
            var request = new LoginRequest
            {
                CorrelationId = NewId(),
                IdentityId = identityId,
                ServiceName = serviceName,
                ReferenceCode = referenceCode ?? RandomNumberGenerator.GetInt32(0, 10000).ToString("D4"),
                MustTypeCode = referenceCode != null,
                Expires = DateTime.UtcNow.Add(LoginRequestLifetime)
            };
            var devices = QueueDeviceEvent(identityId, null, "AuthenticationRequired", request.CorrelationId, null,
                LoginRequestLifetime, request.ReferenceCode, request.MustTypeCode, serviceName);
            if (devices == 0)
            {
                return null;
            }

            lock (_deviceLock)
            {
                _loginRequests[request.CorrelationId] = request;
            }

            return request;
        }

        /// <summary>
        /// Records the answer the identity sent (outbound event): for a log-in request, it is accepted or rejected and the
        /// copies still waiting on its other devices are dropped. False when the identity has no request with that id waiting
        /// for its answer (none, answered, expired).
        /// </summary>
        public bool RecordAnswer(string identityId, string correlationId, string eventType)
        {
            LoginRequest request;
            lock (_deviceLock)
            {
                if (correlationId == null || !_loginRequests.TryGetValue(correlationId, out request) || request.IdentityId != identityId)
                {
                    Output.WriteLine($"identity {identityId} sent {eventType} for {correlationId}, which is no request of its own");
                    return false;
                }

                if (request.Answer != null || request.Expires <= DateTime.UtcNow)
                {
                    Output.WriteLine($"identity {identityId} sent {eventType} for {correlationId}, which is "
                        + (request.Answer != null ? "answered already" : "expired"));
                    return false;
                }

                request.Answer = eventType;
                foreach (var device in _devices.Values.Where(d => d.IdentityId == identityId))
                {
                    // the copies not given to a device yet; a device removes the one it was given
                    device.Queue.RemoveAll(e => e.CorrelationId == correlationId && e.ReservedUntil == null);
                }
            }

            var verb = eventType == "AuthenticationAccepted" ? "accepted" : eventType == "AuthenticationRejected" ? "rejected" : "answered " + eventType + " to";
            Output.WriteLine($"identity {identityId} {verb} the log-in to {request.ServiceName} ({correlationId})");
            return true;
        }

        public LoginRequest FindLoginRequest(string correlationId)
        {
            lock (_deviceLock)
            {
                return correlationId != null && _loginRequests.TryGetValue(correlationId, out var request) ? request : null;
            }
        }
    }
}
