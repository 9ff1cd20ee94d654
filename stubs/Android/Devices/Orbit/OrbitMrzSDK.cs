// Stand-in for the Galredex Orbit passport MRZ SDK binding (Com.Galredex.Orbit.Mrz: OrbitMrzSDK, ScanMode, ResultField); the result class MRZOCRResult is the
// app's own binding source (droid/Com/Galredex/Orbit/Mrz). OrbitMrzSDK.Start opens the scanner screen (Com.Galredex.OrbitScannerActivity).
// DEVICE INPUT: Com.Galredex.OrbitScanner.NextScan (see OrbitScanner.cs) - the text the camera reads (the two MRZ lines of the passport).
using System;
using Android.App;
using Android.Runtime;

namespace Com.Galredex.Orbit.Mrz
{
    [Register("com/galredex/orbit/mrz/OrbitMrzSDK", DoNotGenerateAcw = true)]
    public class OrbitMrzSDK : Java.Lang.Object
    {
        private readonly Activity _activity;

        public OrbitMrzSDK(Activity activity)
        {
            _activity = activity;
        }

        protected OrbitMrzSDK(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public ScanMode ScanMode { get; set; } = ScanMode.RESULT;

        public string OverlayHeaderLabelText { get; set; }

        public string OverlaySubLabelText { get; set; }

        public ORBIT4_CUSTOM_BUTTON CloseButton { get; set; } = new ORBIT4_CUSTOM_BUTTON();

        public ORBIT4_CUSTOM_BUTTON CameraSwitchButton { get; set; } = new ORBIT4_CUSTOM_BUTTON();

        public bool HideBrandmark { get; set; }

        public bool CheckExpiryDateValid { get; set; } = true;

        /// <summary>Opens the MRZ scanner; the result (MRZOCRResult as the parcelable extra "RESULT") comes back to the activity's OnActivityResult with this request code.</summary>
        public virtual void Start(int requestCode)
        {
            OrbitScanner.Launch(_activity, OrbitScanKind.Passport, "PASSPORT_MRZ", OverlayHeaderLabelText, OverlaySubLabelText, requestCode);
        }

        /// <summary>A button of the scanner screen (close, camera switch).</summary>
        [Register("com/galredex/orbit/mrz/OrbitMrzSDK$ORBIT4_CUSTOM_BUTTON", DoNotGenerateAcw = true)]
        public class ORBIT4_CUSTOM_BUTTON : Java.Lang.Object
        {
            public ORBIT4_CUSTOM_BUTTON()
            {
            }

            protected ORBIT4_CUSTOM_BUTTON(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            public bool ButtonVisible { get; set; } = true;
        }
    }

    /// <summary>What the MRZ scanner hands back (Java enum); the app uses RESULT (the parsed result).</summary>
    [Register("com/galredex/orbit/mrz/ScanMode", DoNotGenerateAcw = true)]
    public sealed class ScanMode : Java.Lang.Object
    {
        public static ScanMode RESULT { get; } = new ScanMode("RESULT");

        private readonly string _name;

        private ScanMode(string name)
        {
            _name = name;
        }

        public string Name() => _name;

        public override string ToString() => _name;
    }

    /// <summary>One field of an MRZ result (the type of MRZOCRResult's field properties; the app only names it).</summary>
    [Register("com/galredex/orbit/mrz/ResultField", DoNotGenerateAcw = true)]
    public class ResultField : Java.Lang.Object
    {
        protected ResultField(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}
