/*
 * Declares the device capability values and the read-only device description contract, which
 * exposes capabilities as a plain enumerable with no ordering or uniqueness guarantee.
 */
using System.Collections.Generic;

namespace pribeRel.Application.Launcher.Contract
{
    /// <summary>
    /// Represents the abilities of the current platform.
    /// </summary>
    public enum DeviceCapabilityInfo
    {
        BiometricTouch,
        BiometricFingerprint,
        BiometricFace,
        /// <summary>
        /// The mock wrapper's biometrics override never removes this value.
        /// </summary>
        BiometricGeneric,
        Camera,
    }

    public interface IDeviceInfo
    {
        string PlatformType { get; }
        string RuntimeType { get; }
        string RuntimeVersion { get; }
        string FormFactorType { get; }

        IEnumerable<DeviceCapabilityInfo> Capabilities { get; }

        string Name { get; }
        string Manufacturer { get; }
        string Model { get; }
    }
}
