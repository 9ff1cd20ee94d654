namespace pribeRel.Application.Launcher.Contract
{
    /// <summary>
    /// What the platform tells the launcher about the application and the device it runs on.
    /// </summary>
    public class LaunchConfiguration
    {
        /// <summary>
        /// Both properties are required. Launcher.Configure throws when either is null.
        /// </summary>
        public IApplicationInfo ApplicationInfo { get; set; }

        public IDeviceInfo DeviceInfo { get; set; }
    }
}
