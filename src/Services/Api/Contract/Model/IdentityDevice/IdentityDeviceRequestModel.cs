/*
 * Every value is set by the single constructor and exposed through getters only, so a request is
 * built whole and not changed afterwards. When the model is sent through ApiHttpRequest,
 * JsonConvert serializes these public getters into the body.
 */
using System.Collections.Generic;

namespace pribeRel.Services.Api.Contract.Model.IdentityDevice
{
    /// <summary>
    /// Registers (or updates) the device of an identity: the app, the device, where push notifications go, and the links of the credential it holds
    /// </summary>
    public class IdentityDeviceRequestModel : ApiRequestModel
    {
        public string ApplicationVersion { get; }

        public PlatformType PlatformType { get; }

        public string Name { get; }

        public string NotificationProvider { get; }

        public string NotificationToken { get; }

        public bool IsPushNotificationEnabled { get; }

        public string PlatformVersion { get; }

        public FormFactorType FormFactorType { get; }

        public RuntimeType RuntimeType { get; }

        public string RuntimeVersion { get; }

        public IEnumerable<Link> Links { get; }

        /// <summary>
        /// Six of the eleven parameters are strings taken by position, so two swapped arguments
        /// still compile; links is stored as given, null included.
        /// </summary>
        public IdentityDeviceRequestModel(string applicationVersion, PlatformType platformType, string name, string notificationProvider,
            string notificationToken, bool isPushNotificationEnabled, string platformVersion, FormFactorType formFactorType,
            RuntimeType runtimeType, string runtimeVersion, IEnumerable<Link> links)
        {
            ApplicationVersion = applicationVersion;
            PlatformType = platformType;
            Name = name;
            NotificationProvider = notificationProvider;
            NotificationToken = notificationToken;
            IsPushNotificationEnabled = isPushNotificationEnabled;
            PlatformVersion = platformVersion;
            FormFactorType = formFactorType;
            RuntimeType = runtimeType;
            RuntimeVersion = runtimeVersion;
            // The caller's sequence is kept by reference, so a lazy query is evaluated only when
            // the model is serialized.
            Links = links;
        }
    }
}
