// Stand-in for the Android.Views enumerations (Mono.Android): ViewStates, GravityFlags, SoftInput, SystemUiFlags, ... with
// Android's public constant values.
using System;

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8,
    }

    /// <summary>
    /// Only these gravities are named in this stub; Android's GravityFlags also has clip bits such
    /// as ClipHorizontal (0x08) and ClipVertical (0x80).
    /// </summary>
    [Flags]
    public enum GravityFlags
    {
        NoGravity = 0,
        CenterHorizontal = 0x01,
        Left = 0x03,
        Right = 0x05,
        FillHorizontal = 0x07,
        CenterVertical = 0x10,
        Top = 0x30,
        Bottom = 0x50,
        FillVertical = 0x70,
        Center = 0x11,
        Fill = 0x77,
        Start = 0x800003,
        End = 0x800005,
    }

    public enum ImportantForAccessibility
    {
        Auto = 0,
        Yes = 1,
        No = 2,
        NoHideDescendants = 4,
    }

    [Flags]
    public enum SoftInput
    {
        StateUnspecified = 0,
        StateUnchanged = 1,
        StateHidden = 2,
        StateAlwaysHidden = 3,
        StateVisible = 4,
        StateAlwaysVisible = 5,
        AdjustUnspecified = 0,
        AdjustResize = 0x10,
        AdjustPan = 0x20,
        AdjustNothing = 0x30,
    }

    [Flags]
    public enum StatusBarVisibility
    {
        Visible = 0,
        Hidden = 1,
    }

    [Flags]
    public enum SystemUiFlags
    {
        Visible = 0,
        LowProfile = 0x1,
        HideNavigation = 0x2,
        Fullscreen = 0x4,
        LightNavigationBar = 0x10,
        LayoutStable = 0x100,
        LayoutHideNavigation = 0x200,
        LayoutFullscreen = 0x400,
        Immersive = 0x800,
        ImmersiveSticky = 0x1000,
        LightStatusBar = 0x2000,
    }

    public enum TextAlignment
    {
        Inherit = 0,
        Gravity = 1,
        TextStart = 2,
        TextEnd = 3,
        Center = 4,
        ViewStart = 5,
        ViewEnd = 6,
    }

    public enum MeasureSpecMode
    {
        Unspecified = 0,
        Exactly = 0x40000000,
        AtMost = unchecked((int)0x80000000),
    }

    [Flags]
    public enum WindowManagerFlags
    {
        DimBehind = 0x2,
        KeepScreenOn = 0x80,
        LayoutNoLimits = 0x200,
        Fullscreen = 0x400,
        Secure = 0x2000,
        TranslucentStatus = 0x4000000,
        TranslucentNavigation = 0x8000000,
        DrawsSystemBarBackgrounds = unchecked((int)0x80000000),
    }

    public enum FocusSearchDirection
    {
        Backward = 1,
        Forward = 2,
        Left = 17,
        Up = 33,
        Right = 66,
        Down = 130,
    }

    /// <summary>
    /// Only single-pointer actions exist in this stub; Android also defines PointerDown (5),
    /// PointerUp (6), the hover and scroll actions, and the Mask (0xff) for splitting off the
    /// pointer index.
    /// </summary>
    public enum MotionEventActions
    {
        Down = 0,
        Up = 1,
        Move = 2,
        Cancel = 3,
        Outside = 4,
    }

    public enum KeyEventActions
    {
        Down = 0,
        Up = 1,
        Multiple = 2,
    }

    public enum Keycode
    {
        Unknown = 0,
        Home = 3,
        Back = 4,
        DpadUp = 19,
        DpadDown = 20,
        DpadLeft = 21,
        DpadRight = 22,
        DpadCenter = 23,
        Tab = 61,
        Space = 62,
        Enter = 66,
        Del = 67,
        Menu = 82,
    }
}
