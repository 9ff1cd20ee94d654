// Stand-in for the Galredex Orbit ID-card SDK binding (Com.Galredex.Orbitsdk: OrbitSDK with its nested Java types, ScanIDOCRResult); the app's own binding
// sources droid/Com/Galredex/Orbitsdk (CContext, ResourceImage) belong to this package. OrbitSDK.Start opens the scanner screen (Com.Galredex.OrbitScannerActivity).
// DEVICE INPUT: Com.Galredex.OrbitScanner.NextScan (see OrbitScanner.cs) - the text the camera reads.
using System;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.OS;
using Android.Runtime;

namespace Com.Galredex.Orbitsdk
{
    [Register("com/galredex/orbitsdk/OrbitSDK", DoNotGenerateAcw = true)]
    public class OrbitSDK : Java.Lang.Object
    {
        private readonly Activity _activity;

        public OrbitSDK(Activity activity)
        {
            _activity = activity;
            InitialiseContext();
        }

        protected OrbitSDK(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>Opens the scanner for a document type (e.g. "AUS_AUTO_DRIVERLICENCE"); the result comes back to the activity's OnActivityResult with this request code.</summary>
        public virtual void Start(string docType, int requestCode)
        {
            OrbitScanner.Launch(_activity, OrbitScanKind.IdCard, docType,
                ReadContext<string>("OverlayHeaderLabelText"), ReadContext<string>("OverlaySubLabelText"), requestCode);
        }

        // The SDK's configuration lives in the Java class com.galredex.orbitsdk.CContext, whose binding is the app's own source (droid/Com/Galredex/Orbitsdk).
        // Like the Java SDK, creating the SDK gives the custom buttons their default objects so that CContext.CloseButton.ButtonVisible = ... works.
        private static void InitialiseContext()
        {
            var context = ContextType;
            if (context == null)
                return;
            foreach (var property in context.GetProperties(BindingFlags.Public | BindingFlags.Static))
            {
                if (property.PropertyType == typeof(ORBIT4_CUSTOM_BUTTON) && property.CanWrite && property.GetValue(null) == null)
                    property.SetValue(null, new ORBIT4_CUSTOM_BUTTON());
            }
        }

        private static T ReadContext<T>(string name) where T : class
            => ContextType?.GetProperty(name, BindingFlags.Public | BindingFlags.Static)?.GetValue(null) as T;

        private static Type ContextType =>
            AppDomain.CurrentDomain.GetAssemblies()
                .Select(assembly => assembly.GetType("Com.Galredex.Orbitsdk.CContext", false))
                .FirstOrDefault(type => type != null);

        /// <summary>A button of the scanner screen (close, manual entry, camera switch, ...).</summary>
        [Register("com/galredex/orbitsdk/OrbitSDK$ORBIT4_CUSTOM_BUTTON", DoNotGenerateAcw = true)]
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

        /// <summary>The document the scanner looks for (Java enum; the app only names the type).</summary>
        [Register("com/galredex/orbitsdk/OrbitSDK$ORBIT4_DOC_ID", DoNotGenerateAcw = true)]
        public sealed class ORBIT4_DOC_ID : Java.Lang.Object
        {
            internal ORBIT4_DOC_ID(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }
        }

        /// <summary>The camera view's orientation (Java enum; the app only names the type).</summary>
        [Register("com/galredex/orbitsdk/OrbitSDK$OrbitCameraViewOrientation", DoNotGenerateAcw = true)]
        public sealed class OrbitCameraViewOrientation : Java.Lang.Object
        {
            internal OrbitCameraViewOrientation(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }
        }

        /// <summary>The scanner's detection state (Java enum; the app only names the type).</summary>
        [Register("com/galredex/orbitsdk/OrbitSDK$orbitDetectState", DoNotGenerateAcw = true)]
        public sealed class OrbitDetectState : Java.Lang.Object
        {
            internal OrbitDetectState(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }
        }
    }

    /// <summary>The ID-card scanner's result, handed back as the parcelable extra "RESULT".</summary>
    [Register("com/galredex/orbitsdk/ScanIDOCRResult", DoNotGenerateAcw = true)]
    public class ScanIDOCRResult : Java.Lang.Object, IParcelable
    {
        internal ScanIDOCRResult(string resultString)
        {
            ResultString = resultString;
        }

        protected ScanIDOCRResult(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>The result JSON ({"CardInfo":{"StatusCode", "StatusMessage", "CardData":[{"Key","Value"}...]}}).</summary>
        public string ResultString { get; set; }

        public virtual int DescribeContents() => 0;

        public virtual void WriteToParcel(Parcel dest, [GeneratedEnum] ParcelableWriteFlags flags)
        {
        }
    }
}
