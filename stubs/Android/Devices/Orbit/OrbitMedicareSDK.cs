// Stand-in for the Galredex Orbit Medicare SDK binding (Com.Galredex.Orbitmedicare: OrbitMedicareSDK, its static CContext configuration, MedicareOCRResult);
// no binding source of it is in the repository. OrbitMedicareSDK.Start opens the scanner screen (Com.Galredex.OrbitScannerActivity).
// DEVICE INPUT: Com.Galredex.OrbitScanner.NextScan (see OrbitScanner.cs) - the text the camera reads ("MedicareId=...; User 1=...; IRN=1; ValidTo=...; CardColour=Green").
using System;
using Android.App;
using Android.OS;
using Android.Runtime;

namespace Com.Galredex.Orbitmedicare
{
    [Register("com/galredex/orbitmedicare/OrbitMedicareSDK", DoNotGenerateAcw = true)]
    public class OrbitMedicareSDK : Java.Lang.Object
    {
        private readonly Activity _activity;

        public OrbitMedicareSDK(Activity activity)
        {
            _activity = activity;
        }

        protected OrbitMedicareSDK(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>Opens the Medicare scanner; the result comes back to the activity's OnActivityResult with this request code.</summary>
        public virtual void Start(int requestCode)
        {
            OrbitScanner.Launch(_activity, OrbitScanKind.Medicare, "MEDICARE", CContext.OverlayHeaderLabelText, CContext.OverlaySubLabelText, requestCode);
        }

        /// <summary>A button of the scanner screen (close, manual entry, camera switch).</summary>
        [Register("com/galredex/orbitmedicare/OrbitMedicareSDK$ORBIT4_CUSTOM_BUTTON", DoNotGenerateAcw = true)]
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

    /// <summary>The Medicare SDK's static configuration (the members the app sets).</summary>
    [Register("com/galredex/orbitmedicare/CContext", DoNotGenerateAcw = true)]
    public class CContext : Java.Lang.Object
    {
        public CContext()
        {
        }

        protected CContext(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public static string OverlayHeaderLabelText { get; set; }

        public static string OverlaySubLabelText { get; set; }

        public static OrbitMedicareSDK.ORBIT4_CUSTOM_BUTTON CloseButton { get; set; } = new OrbitMedicareSDK.ORBIT4_CUSTOM_BUTTON();

        public static OrbitMedicareSDK.ORBIT4_CUSTOM_BUTTON ManualEntryButton { get; set; } = new OrbitMedicareSDK.ORBIT4_CUSTOM_BUTTON();

        public static OrbitMedicareSDK.ORBIT4_CUSTOM_BUTTON CameraSwitchButton { get; set; } = new OrbitMedicareSDK.ORBIT4_CUSTOM_BUTTON();

        public static Java.Lang.Boolean ExpiryDateValidation { get; set; }
    }

    /// <summary>The Medicare scanner's result, handed back as the parcelable extra "RESULT".</summary>
    [Register("com/galredex/orbitmedicare/MedicareOCRResult", DoNotGenerateAcw = true)]
    public class MedicareOCRResult : Java.Lang.Object, IParcelable
    {
        internal MedicareOCRResult(string resultString)
        {
            ResultString = resultString;
        }

        protected MedicareOCRResult(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>The result JSON ({"CardInfo":{"StatusCode", "StatusMessage", "CardData":[...], "AsfCheck":[{"Key":"CardColour",...}]}}).</summary>
        public string ResultString { get; set; }

        public virtual int DescribeContents() => 0;

        public virtual void WriteToParcel(Parcel dest, [GeneratedEnum] ParcelableWriteFlags flags)
        {
        }
    }
}
