using System.Collections.Generic;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Common.Process;

namespace pribeRel.Business.Contract.Model
{
    /// <summary>
    /// The device as registered with the identity: the device, how to reach it with notifications, and the app version on it.
    /// </summary>
    public class IdentityDeviceModel
    {
        public IDevice Device { get; }

        public string NotificationProvider { get; }

        public string NotificationToken { get; }

        /// <summary>
        /// Kept separately from NotificationToken; nothing here requires a token when this is true.
        /// </summary>
        public bool IsPushNotificationEnabled { get; }

        public IEnumerable<ResourceLink> Links { get; }

        public string ApplicationVersion { get; }

        /// <summary>
        /// Arguments are taken in property order, with links coming before the application version.
        /// </summary>
        public IdentityDeviceModel(IDevice device, string notificationProvider, string notificationToken,
            bool isPushNotificationEnabled, IEnumerable<ResourceLink> links, string applicationVersion)
        {
            Device = device;
            NotificationProvider = notificationProvider;
            NotificationToken = notificationToken;
            IsPushNotificationEnabled = isPushNotificationEnabled;
            Links = links;
            ApplicationVersion = applicationVersion;
        }
    }
}
