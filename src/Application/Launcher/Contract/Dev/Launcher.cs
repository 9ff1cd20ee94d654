/*
 * Lets a development launch replace parts of the real device description and carry test-case
 * settings. MockDeviceInfoWrapper answers each device question from its override field when that
 * field is set, and from the wrapped IDeviceInfo otherwise. It rebuilds the capability set from
 * the wrapped device on every read. MockLaunchConfiguration is filled through its nested Builder,
 * whose setters all write into one configuration object that Build hands back.
 */
using System.Collections.Generic;

namespace pribeRel.Application.Launcher.Contract.Dev
{
    public class MockDeviceInfoWrapper : IDeviceInfo
    {
        private readonly IDeviceInfo _actualDeviceInfo;

        /// <summary>
        /// Any non-null override replaces the wrapped device's value through ??, and null falls
        /// back to it; Manufacturer and Model have no override and always come from the wrapped
        /// device.
        /// </summary>
        public string PlatformTypeOverride;
        public string RuntimeTypeOverride;
        public string RuntimeVersionOverride;
        public string FormFactorTypeOverride;
        public string NameOverride;

        /// <summary>
        /// Null leaves the wrapped capabilities as they are, and only false changes them, by
        /// removing the four biometric kinds; for the camera, null keeps the wrapped value, true
        /// adds it and false removes it.
        /// </summary>
        public bool? HasBiometricsOverride;
        public bool? HasCameraOverride;

        public string PlatformType => PlatformTypeOverride ?? _actualDeviceInfo.PlatformType;
        public string RuntimeType => RuntimeTypeOverride ?? _actualDeviceInfo.RuntimeType;
        public string RuntimeVersion => RuntimeVersionOverride ?? _actualDeviceInfo.RuntimeVersion;
        public string FormFactorType => FormFactorTypeOverride ?? _actualDeviceInfo.FormFactorType;
        public string Name => NameOverride ?? _actualDeviceInfo.Name;
        public string Manufacturer => _actualDeviceInfo.Manufacturer;
        public string Model => _actualDeviceInfo.Model;

        public IEnumerable<DeviceCapabilityInfo> Capabilities
        {
            get
            {
                // A new set is built on every read, so edits never reach the wrapped device's
                // collection and duplicates collapse; a biometrics override of true adds nothing.
                var capabilities = new HashSet<DeviceCapabilityInfo>(_actualDeviceInfo.Capabilities);
                if (HasBiometricsOverride.HasValue && HasBiometricsOverride.Value == false)
                {
                    capabilities.Remove(DeviceCapabilityInfo.BiometricFace);
                    capabilities.Remove(DeviceCapabilityInfo.BiometricFingerprint);
                    capabilities.Remove(DeviceCapabilityInfo.BiometricTouch);
                    capabilities.Remove(DeviceCapabilityInfo.BiometricGeneric);
                }

                if (HasCameraOverride.HasValue)
                {
                    if (HasCameraOverride.Value)
                    {
                        capabilities.Add(DeviceCapabilityInfo.Camera);
                    }
                    else
                    {
                        capabilities.Remove(DeviceCapabilityInfo.Camera);
                    }
                }

                return capabilities;
            }
        }

        public MockDeviceInfoWrapper(IDeviceInfo actualDeviceInfo)
        {
            _actualDeviceInfo = actualDeviceInfo;
        }
    }

    public class MockLaunchConfiguration : LaunchConfiguration
    {
        public sealed class Builder
        {
            /// <summary>
            /// Each builder has one instance: every setter writes into it and Build returns that
            /// same object, so a setter called after Build still changes the configuration already
            /// returned.
            /// </summary>
            private readonly MockLaunchConfiguration _configuration = new MockLaunchConfiguration();

            public Builder SetApplicationInfo(IApplicationInfo applicationInfo)
            {
                _configuration.ApplicationInfo = applicationInfo;
                return this;
            }

            public Builder SetDeviceInfo(IDeviceInfo deviceInfo)
            {
                _configuration.DeviceInfo = deviceInfo;
                return this;
            }

            public Builder SetTestcaseId(string testcaseId)
            {
                _configuration.TestcaseId = testcaseId;
                return this;
            }

            public Builder SetUseBiometrics(bool useBiometrics)
            {
                _configuration.UseBiometrics = useBiometrics;
                return this;
            }

            public MockLaunchConfiguration Build() => _configuration;
        }

        /// <summary>
        /// The private setters can be reached only from the nested Builder.
        /// </summary>
        public string TestcaseId { get; private set; }

        public bool UseBiometrics { get; private set; }
    }
}
