// Stand-in for Android.Content.PM.Permission, ScreenOrientation, LaunchMode and ConfigChanges (Mono.Android).
using System;

namespace Android.Content.PM
{
    public enum Permission
    {
        Granted = 0,
        Denied = -1,
    }

    /// <summary>
    /// Fewer members than Android's ScreenOrientation, which also has ReverseLandscape,
    /// SensorPortrait and others.
    /// </summary>
    public enum ScreenOrientation
    {
        Unspecified = -1,
        Landscape = 0,
        Portrait = 1,
        User = 2,
        Behind = 3,
        Sensor = 4,
        Nosensor = 5,
        FullSensor = 10,
        Locked = 14,
    }

    public enum LaunchMode
    {
        Multiple = 0,
        SingleTop = 1,
        SingleTask = 2,
        SingleInstance = 3,
    }

    [Flags]
    public enum ConfigChanges
    {
        Locale = 0x4,
        Keyboard = 0x10,
        KeyboardHidden = 0x20,
        Orientation = 0x80,
        ScreenLayout = 0x100,
        UiMode = 0x200,
        ScreenSize = 0x400,
        SmallestScreenSize = 0x800,
        Density = 0x1000,
        LayoutDirection = 0x2000,
        FontScale = 0x40000000,
    }
}
