// Stand-in for Android.OS.Build (Mono.Android): fixed values that describe this host as the "device" (not an emulator).
using System.Runtime.InteropServices;

namespace Android.OS
{
    public static class Build
    {
        public static string Manufacturer => "Host";

        public static string Brand => "Host";

        public static string Model => "Host " + System.Environment.MachineName;

        public static string Device => System.Environment.MachineName;

        /// <summary>
        /// Gives the process architecture, such as "x64", where Android reports the device's
        /// hardware name.
        /// </summary>
        public static string Hardware => RuntimeInformation.ProcessArchitecture.ToString().ToLowerInvariant();

        public static class VERSION
        {
            public static string Release => "14";

            public static BuildVersionCodes SdkInt => BuildVersionCodes.UpsideDownCake;
        }
    }

    public enum BuildVersionCodes
    {
        Lollipop = 21,
        M = 23,
        N = 24,
        O = 26,
        P = 28,
        Q = 29,
        R = 30,
        S = 31,
        Tiramisu = 33,
        UpsideDownCake = 34,
    }
}
