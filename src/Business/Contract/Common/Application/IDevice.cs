/*
 * Describes the device the app runs on: its platform, runtime, DeviceCapability values,
 * registration flag and address.
 */
using System.Collections.Generic;

namespace pribeRel.Business.Contract.Common.Application
{
    public interface IDevice
    {
        string PlatformType { get; }

        string RuntimeType { get; }

        string RuntimeVersion { get; }

        string FormFactorType { get; }

        IEnumerable<DeviceCapability> Capabilities { get; }

        string Name { get; }

        bool IsRegistered { get; }

        /// <summary>
        /// The only settable member, so the address can be assigned after the device object exists.
        /// </summary>
        string DeviceAddress { get; set; }

        string DeviceIdentifier { get; }
    }
}
