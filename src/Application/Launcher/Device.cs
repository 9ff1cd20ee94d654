/*
 * Device values are validated and fixed at construction. Registration state lives only in secure
 * storage, so each DeviceAddress read or write goes straight to that store and shows changes made
 * there through any other path.
 */
using System.Collections.Generic;
using System.Linq;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Services.Storage.Contract;

namespace pribeRel.Application.Launcher
{
    // Represents the device the application is running on. DeviceIdentifier consists of
    // the last portion of the DeviceAddress.
    // IsRegistered returns whether the device is registered, based on whether the DeviceAddress 
    // has been persisted in secure storage.
    public class Device : IDevice
    {
        /// <summary>
        /// EnsureThat rejects a null or whitespace string and a null capabilities sequence or
        /// storage before anything is assigned. Capabilities is kept exactly as passed, so a
        /// deferred sequence such as Launcher's Select runs again on each enumeration.
        /// </summary>
        internal Device(string platformType,
            string runtimeType,
            string runtimeVersion,
            string formFactorType,
            IEnumerable<DeviceCapability> capabilities,
            string name,
            ISecureStorage secureStorage)
        {
            EnsureThat.EnsureArg.IsNotNullOrWhiteSpace(platformType);
            EnsureThat.EnsureArg.IsNotNullOrWhiteSpace(runtimeType);
            EnsureThat.EnsureArg.IsNotNullOrWhiteSpace(runtimeVersion);
            EnsureThat.EnsureArg.IsNotNullOrWhiteSpace(formFactorType);
            EnsureThat.EnsureArg.IsNotNull(capabilities);
            EnsureThat.EnsureArg.IsNotNullOrWhiteSpace(name);
            EnsureThat.EnsureArg.IsNotNull(secureStorage);
            PlatformType = platformType;
            RuntimeType = runtimeType;
            RuntimeVersion = runtimeVersion;
            FormFactorType = formFactorType;
            Capabilities = capabilities;
            Name = name;
            _secureStorage = secureStorage;
        }

        public string PlatformType { get; }
        public string RuntimeType { get; }
        public string RuntimeVersion { get; }
        public string FormFactorType { get; }
        public IEnumerable<DeviceCapability> Capabilities { get; }
        public string Name { get; }
        public bool IsRegistered => !string.IsNullOrWhiteSpace(DeviceAddress);

        public string DeviceAddress
        {
            get
            {
                var storageKey = StorageKey.DeviceAddress.ToString();
                // Returns null when the key is absent, and IsRegistered treats that the same as a
                // blank stored value.
                return _secureStorage.HasKey(storageKey)
                    ? _secureStorage.GetValue(storageKey)
                    : null;
            }
            set { _secureStorage.SetValue(StorageKey.DeviceAddress.ToString(), value); }
        }

        /// <summary>
        /// Keeps the text after the last slash, e.g. "devices/abc/123" gives "123". An address
        /// without a slash is returned whole, and a null address throws NullReferenceException, so
        /// read this only when IsRegistered is true.
        /// </summary>
        public string DeviceIdentifier => DeviceAddress.Split('/').Last();

        private readonly ISecureStorage _secureStorage;
    }
}
