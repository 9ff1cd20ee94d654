/*
 * Captures a fixed description of the Android device when it is constructed: a display name, the
 * OS release, the manufacturer, the model and a capability list, beside constant platform, runtime
 * and form-factor strings. The name is the first non-blank value found in secure settings, then in
 * global settings, and otherwise is built from the build's manufacturer and model. Capabilities
 * are sampled once, so biometric enrolment or hardware changes made after construction are not
 * reflected.
 */
using pribeRel.Application.Launcher.Contract;
using pribeRel.Presentation.Contract;
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using AndroidX.Biometric;
using DeviceType = Xamarin.Essentials.DeviceType;


namespace pribeRel.Droid.Configuration
{
    public class DeviceInfo : IDeviceInfo
    {
        public string PlatformType { get; } = "Android";
        public string RuntimeType { get; } = pribeRel.Services.Api.Contract.Model.IdentityDevice.RuntimeType.Xamarin.ToString();
        public string RuntimeVersion { get; }
        public string FormFactorType => pribeRel.Services.Api.Contract.Model.IdentityDevice.FormFactorType.Mobile.ToString();
        public string Name { get; }
        public IEnumerable<DeviceCapabilityInfo> Capabilities { get; }
        public string Manufacturer { get; }
        public string Model { get; }

        public DeviceInfo(Context context)
        {
            Name = GetName(context);
            RuntimeVersion = Android.OS.Build.VERSION.Release;
            Manufacturer = Xamarin.Essentials.DeviceInfo.Manufacturer;
            Model = Xamarin.Essentials.DeviceInfo.Model;

            var capabilities = new List<DeviceCapabilityInfo>();
            if (HasBiometric(context)) capabilities.Add(DeviceCapabilityInfo.BiometricGeneric);
            if (HasCamera(context)) capabilities.Add(DeviceCapabilityInfo.Camera);
            Capabilities = capabilities;
        }

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so this is true for a Virtual device type, or when the
        /// hardware name contains "ranchu" and the model contains "x86" together.
        /// </summary>
        public bool IsVirtualDevice =>
            Xamarin.Essentials.DeviceInfo.DeviceType == DeviceType.Virtual ||
            Android.OS.Build.Hardware.Contains("ranchu") && Android.OS.Build.Model.Contains("x86");

        private string GetName(Context context)
        {
            return GetNameFromSecureSettings(context) ??
                   GetNameFromGlobalSettings(context) ??
                   GetDeviceModel();
        }

        /// <summary>
        /// Tries "bluetooth_name" and then "device_name"; a blank or whitespace value becomes null,
        /// so the ?? chain in GetName falls through to the next source.
        /// </summary>
        private string GetNameFromSecureSettings(Context context)
        {
            var settings = context.ContentResolver;
            var deviceName = Android.Provider.Settings.Secure.GetString(settings, "bluetooth_name");
            if (string.IsNullOrWhiteSpace(deviceName))
            {
                deviceName = Android.Provider.Settings.Secure.GetString(settings, "device_name");
            }

            return string.IsNullOrWhiteSpace(deviceName) ? null : deviceName;
        }

        /// <summary>
        /// Uses the same two keys as the secure lookup, but reads them from the global settings
        /// table.
        /// </summary>
        private string GetNameFromGlobalSettings(Context context)
        {
            var settings = context.ContentResolver;
            var deviceName = Android.Provider.Settings.Global.GetString(settings, "bluetooth_name");
            if (string.IsNullOrWhiteSpace(deviceName))
            {
                deviceName = Android.Provider.Settings.Global.GetString(settings, "device_name");
            }

            return string.IsNullOrWhiteSpace(deviceName) ? null : deviceName;
        }

        private string GetDeviceModel()
        {
            var manufacturer = Android.OS.Build.Manufacturer;
            var model = Android.OS.Build.Model;

            // Avoids repeating the maker: manufacturer "Maker" with model "Maker X1" gives "Maker
            // X1", and with model "X1" also gives "Maker X1"; the prefix check ignores case.
            return model.StartsWith(manufacturer, StringComparison.CurrentCultureIgnoreCase) ? model : $"{manufacturer} {model}";
        }

        private bool HasBiometric(Context context) => HasBiometricEnrolled(context);

        private bool HasCamera(Context context) 
            => context.PackageManager.HasSystemFeature(Android.Content.PM.PackageManager.FeatureCamera);

        /// <summary>
        /// Counted only when CanAuthenticate reports success, so biometrics that are present but
        /// unusable or not enrolled leave the capability out.
        /// </summary>
        private bool HasBiometricEnrolled(Context context) 
            => BiometricManager.From(context).CanAuthenticate() == BiometricManager.BiometricSuccess;
    }
}
