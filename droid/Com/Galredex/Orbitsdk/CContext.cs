/*
 * Exposes the static fields of one Java class to C# as static properties, so managed code can read
 * and write a shared block of capture settings, UI styling and state that the Java side holds. All
 * of these properties go through the single static _members table: getters read a field by its
 * name-and-signature string, and setters write it. Int fields pass straight through as numbers,
 * while object fields (Boolean, Bitmap, String and the nested OrbitSDK types) cross JNI as local
 * references. Each object setter frees its reference in a finally block, and each object getter
 * passes ownership of its reference on with TransferLocalRef. Because the fields are static on the
 * Java class, a value set here is visible to any Java code that reads the field, and no CContext
 * instance has to exist first.
 */
using System;
using Android.Runtime;

namespace Com.Galredex.Orbitsdk
{
    /// <summary>
    /// Binds this managed type to the Java class path given here; DoNotGenerateAcw tells the build
    /// not to generate a Java callable wrapper, because the Java class is expected to exist
    /// already.
    /// </summary>
    [global::Android.Runtime.Register("com/galredex/orbitsdk/CContext", DoNotGenerateAcw=true)]
    public class CContext : global::Java.Lang.Object
    {
        /// <summary>
        /// The type is the boxed java.lang.Boolean, not a C# bool, so the Java field can hold null
        /// as a third state besides true and false. Callers should check the returned wrapper for
        /// null before unboxing it.
        /// </summary>
        [global::Android.Runtime.Register("addressSplitting")]
        public static global::Java.Lang.Boolean AddressSplitting {
            get {
                // The text after the dot is the JNI type signature, and it must match the Java
                // field's declared type exactly or the field lookup fails at run time.
                // TransferLocalRef hands the local reference from GetObjectValue to the returned
                // wrapper, which is why this getter has no DeleteLocalRef.
                return global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean>(_members.StaticFields.GetObjectValue("addressSplitting.Ljava/lang/Boolean;").Handle, JniHandleOwnership.TransferLocalRef);
            }
            set {
                // ToLocalJniHandle creates a new JNI local reference to the Java peer of value.
                // The try/finally releases it whether or not SetValue throws, because local
                // references are a limited per-thread resource.
                IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
                try {
                    // The static field keeps its own reference to the stored object, so this local
                    // reference is needed only while the call lasts.
                    _members.StaticFields.SetValue("addressSplitting.Ljava/lang/Boolean;", new Java.Interop.JniObjectReference (native_value));
                } finally {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
                }
            }
        }

        /// <summary>
        /// The name in Register and the name inside the descriptor strings both spell the Java
        /// field. If the field is renamed in Java, both must change together.
        /// </summary>
        [global::Android.Runtime.Register("advancedSecurityCheck")]
        public static global::Java.Lang.Boolean AdvancedSecurityCheck {
            get {
                // Each read makes a fresh JNI call and nothing is cached here, so a value that
                // Java code changes between two reads shows up on the second read.
                return global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean>(_members.StaticFields.GetObjectValue("advancedSecurityCheck.Ljava/lang/Boolean;").Handle, JniHandleOwnership.TransferLocalRef);
            }
            set {
                // Same acquire, store and release pattern as AddressSplitting: one local reference
                // per write, freed in finally.
                IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
                try {
                    _members.StaticFields.SetValue("advancedSecurityCheck.Ljava/lang/Boolean;", new Java.Interop.JniObjectReference (native_value));
                } finally {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
                }
            }
        }

        /// <summary>
        /// Another boxed Boolean field. Reading and writing it is independent of every other flag
        /// in this class, and no property here derives one flag from another.
        /// </summary>
        [global::Android.Runtime.Register("autoCaptureMode")]
        public static global::Java.Lang.Boolean AutoCaptureMode {
            get {
                return global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean>(_members.StaticFields.GetObjectValue("autoCaptureMode.Ljava/lang/Boolean;").Handle, JniHandleOwnership.TransferLocalRef);
            }
            set {
                IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
                try {
                    // The descriptor must carry the trailing semicolon that closes the L...; class
                    // form, or the signature no longer matches a Boolean field.
                    _members.StaticFields.SetValue("autoCaptureMode.Ljava/lang/Boolean;", new Java.Interop.JniObjectReference (native_value));
                } finally {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
                }
            }
        }

        /// <summary>
        /// An int field with signature I. The value crosses JNI as a plain 32-bit integer, so
        /// neither accessor creates or frees references. There is no null state: an unset Java int
        /// field reads as 0.
        /// </summary>
        [global::Android.Runtime.Register("backColor")]
        public static int BackColor {
            get {
                // GetInt32Value only works on a field declared int in Java. A descriptor with a
                // different type letter fails the lookup instead of converting the value.
                return _members.StaticFields.GetInt32Value("backColor.I");
            }
            set {
                // The value is written exactly as given, with no range check or interpretation
                // here. Any validation is up to the Java code that reads the field.
                _members.StaticFields.SetValue("backColor.I", value);
            }
        }

        /// <summary>
        /// A raw int like BackColor. This wrapper passes the bits through unchanged in both
        /// directions.
        /// </summary>
        [global::Android.Runtime.Register("bodyTextColor")]
        public static int BodyTextColor {
            get {
                return _members.StaticFields.GetInt32Value("bodyTextColor.I");
            }
            set {
                _members.StaticFields.SetValue("bodyTextColor.I", value);
            }
        }

        /// <summary>
        /// Stored independently of BrandMarkTextSize. Setting one leaves the other as it was.
        /// </summary>
        [global::Android.Runtime.Register("brandMarkTextColor")]
        public static int BrandMarkTextColor {
            get {
                return _members.StaticFields.GetInt32Value("brandMarkTextColor.I");
            }
            set {
                _members.StaticFields.SetValue("brandMarkTextColor.I", value);
            }
        }

        /// <summary>
        /// No unit conversion happens in this accessor. The number a caller sets is the number the
        /// Java field holds.
        /// </summary>
        [global::Android.Runtime.Register("brandMarkTextSize")]
        public static int BrandMarkTextSize {
            get {
                return _members.StaticFields.GetInt32Value("brandMarkTextSize.I");
            }
            set {
                _members.StaticFields.SetValue("brandMarkTextSize.I", value);
            }
        }

        /// <summary>
        /// Holds a reference to a Java android.graphics.Bitmap. The setter stores that same Java
        /// object in the field, so later pixel changes to a mutable bitmap are seen through the
        /// field as well.
        /// </summary>
        [global::Android.Runtime.Register("btnCloseImage")]
        public static global::Android.Graphics.Bitmap BtnCloseImage {
            get {
                // GetObject returns a managed wrapper for whichever Java object the field holds at
                // the moment of the call. Disposing that wrapper releases only the managed side's
                // reference; the Java field still holds the bitmap.
                return global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap>(_members.StaticFields.GetObjectValue("btnCloseImage.Landroid/graphics/Bitmap;").Handle, JniHandleOwnership.TransferLocalRef);
            }
            set {
                // The local reference points at the Java peer of the managed Bitmap passed in, so
                // that peer must still be valid (not disposed) when the setter runs.
                IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
                try {
                    _members.StaticFields.SetValue("btnCloseImage.Landroid/graphics/Bitmap;", new Java.Interop.JniObjectReference (native_value));
                } finally {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
                }
            }
        }

        /// <summary>
        /// This field and ManualEntryButton are separate static fields. Assigning an image here
        /// does not change the button field, or the reverse, anywhere in this code.
        /// </summary>
        [global::Android.Runtime.Register("btnManualImage")]
        public static global::Android.Graphics.Bitmap BtnManualImage {
            get {
                return global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap>(_members.StaticFields.GetObjectValue("btnManualImage.Landroid/graphics/Bitmap;").Handle, JniHandleOwnership.TransferLocalRef);
            }
            set {
                IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
                try {
                    _members.StaticFields.SetValue("btnManualImage.Landroid/graphics/Bitmap;", new Java.Interop.JniObjectReference (native_value));
                } finally {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
                }
            }
        }

        /// <summary>
        /// Same Bitmap marshalling as BtnCloseImage. The value is read and written through its own
        /// field descriptor only.
        /// </summary>
        [global::Android.Runtime.Register("btnRecaptureImage")]
        public static global::Android.Graphics.Bitmap BtnRecaptureImage {
            get {
                return global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap>(_members.StaticFields.GetObjectValue("btnRecaptureImage.Landroid/graphics/Bitmap;").Handle, JniHandleOwnership.TransferLocalRef);
            }
            set {
                IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
                try {
                    _members.StaticFields.SetValue("btnRecaptureImage.Landroid/graphics/Bitmap;", new Java.Interop.JniObjectReference (native_value));
                } finally {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
                }
            }
        }

        /// <summary>
        /// One of the Bitmap fields. Every write replaces the whole reference held in the field;
        /// nothing here merges images.
        /// </summary>
        [global::Android.Runtime.Register("btnSettingImage")]
        public static global::Android.Graphics.Bitmap BtnSettingImage {
            get {
                return global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap>(_members.StaticFields.GetObjectValue("btnSettingImage.Landroid/graphics/Bitmap;").Handle, JniHandleOwnership.TransferLocalRef);
            }
            set {
                IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
                try {
                    _members.StaticFields.SetValue("btnSettingImage.Landroid/graphics/Bitmap;", new Java.Interop.JniObjectReference (native_value));
                } finally {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
                }
            }
        }

        /// <summary>
        /// The finally block below runs even when SetValue throws, so a failed write does not leak
        /// a local reference.
        /// </summary>
        [global::Android.Runtime.Register("btnShootImage")]
        public static global::Android.Graphics.Bitmap BtnShootImage {
            get {
                return global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap>(_members.StaticFields.GetObjectValue("btnShootImage.Landroid/graphics/Bitmap;").Handle, JniHandleOwnership.TransferLocalRef);
            }
            set {
                IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
                try {
                    _members.StaticFields.SetValue("btnShootImage.Landroid/graphics/Bitmap;", new Java.Interop.JniObjectReference (native_value));
                } finally {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
                }
            }
        }

        /// <summary>
        /// The descriptor has to spell the field exactly as the Java class declares it, here
        /// btnSwtichImage. The C# property name only follows that spelling, and editing the string
        /// alone would point the lookup at a different field name.
        /// </summary>
        [global::Android.Runtime.Register("btnSwtichImage")]
        public static global::Android.Graphics.Bitmap BtnSwtichImage {
            get {
                return global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap>(_members.StaticFields.GetObjectValue("btnSwtichImage.Landroid/graphics/Bitmap;").Handle, JniHandleOwnership.TransferLocalRef);
            }
            set {
                IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
                try {
                    _members.StaticFields.SetValue("btnSwtichImage.Landroid/graphics/Bitmap;", new Java.Interop.JniObjectReference (native_value));
                } finally {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
                }
            }
        }

        /// <summary>
        /// A Bitmap field handled like the other btn*Image properties. Its getter returns a wrapper
        /// of the current object, not a snapshot copy.
        /// </summary>
        [global::Android.Runtime.Register("btnUseButtonImage")]
        public static global::Android.Graphics.Bitmap BtnUseButtonImage {
            get {
                return global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap>(_members.StaticFields.GetObjectValue("btnUseButtonImage.Landroid/graphics/Bitmap;").Handle, JniHandleOwnership.TransferLocalRef);
            }
            set {
                IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
                try {
                    _members.StaticFields.SetValue("btnUseButtonImage.Landroid/graphics/Bitmap;", new Java.Interop.JniObjectReference (native_value));
                } finally {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
                }
            }
        }

        /// <summary>
        /// The type is a Java class nested in OrbitSDK, which the $ in the descriptor marks. Its
        /// values are Java objects rather than a C# enum, and assigning one stores that object's
        /// reference in the field.
        /// </summary>
        [global::Android.Runtime.Register("cameraOrientation")]
        public static global::Com.Galredex.Orbitsdk.OrbitSDK.OrbitCameraViewOrientation CameraOrientation {
            get {
                // The descriptor names the nested class in JNI form, outer$inner. If the Java
                // class moves or is renamed, this string must change with it.
                return global::Java.Lang.Object.GetObject<global::Com.Galredex.Orbitsdk.OrbitSDK.OrbitCameraViewOrientation>(_members.StaticFields.GetObjectValue("cameraOrientation.Lcom/galredex/orbitsdk/OrbitSDK$OrbitCameraViewOrientation;").Handle, JniHandleOwnership.TransferLocalRef);
            }
            set {
                IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
                try {
                    _members.StaticFields.SetValue("cameraOrientation.Lcom/galredex/orbitsdk/OrbitSDK$OrbitCameraViewOrientation;", new Java.Interop.JniObjectReference (native_value));
                } finally {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
                }
            }
        }

        /// <summary>
        /// Six properties share the ORBIT4_CUSTOM_BUTTON type: CameraSwitchButton, CloseButton,
        /// ManualEntryButton, RecaptureButton, SettingButton and UseThisImageButton. Each is its
        /// own static field, so one value object assigned to several of them makes the Java side
        /// see that same object in each.
        /// </summary>
        [global::Android.Runtime.Register("cameraSwitchButton")]
        public static global::Com.Galredex.Orbitsdk.OrbitSDK.ORBIT4_CUSTOM_BUTTON CameraSwitchButton {
            get {
                return global::Java.Lang.Object.GetObject<global::Com.Galredex.Orbitsdk.OrbitSDK.ORBIT4_CUSTOM_BUTTON>(_members.StaticFields.GetObjectValue("cameraSwitchButton.Lcom/galredex/orbitsdk/OrbitSDK$ORBIT4_CUSTOM_BUTTON;").Handle, JniHandleOwnership.TransferLocalRef);
            }
            set {
                // If the assigned object is later changed through another reference, the field
                // reflects the change, because only the reference is stored.
                IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
                try {
                    _members.StaticFields.SetValue("cameraSwitchButton.Lcom/galredex/orbitsdk/OrbitSDK$ORBIT4_CUSTOM_BUTTON;", new Java.Interop.JniObjectReference (native_value));
                } finally {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
                }
            }
        }

        /// <summary>
        /// Same field pattern as CameraSwitchButton, with its own descriptor.
        /// </summary>
        [global::Android.Runtime.Register("closeButton")]
        public static global::Com.Galredex.Orbitsdk.OrbitSDK.ORBIT4_CUSTOM_BUTTON CloseButton {
            get {
                return global::Java.Lang.Object.GetObject<global::Com.Galredex.Orbitsdk.OrbitSDK.ORBIT4_CUSTOM_BUTTON>(_members.StaticFields.GetObjectValue("closeButton.Lcom/galredex/orbitsdk/OrbitSDK$ORBIT4_CUSTOM_BUTTON;").Handle, JniHandleOwnership.TransferLocalRef);
            }
            set {
                IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
                try {
                    _members.StaticFields.SetValue("closeButton.Lcom/galredex/orbitsdk/OrbitSDK$ORBIT4_CUSTOM_BUTTON;", new Java.Interop.JniObjectReference (native_value));
                } finally {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
                }
            }
        }

        /// <summary>
        /// Read afresh from the Java field on every get. Writing it from C# overwrites whatever
        /// value the Java side last stored there.
        /// </summary>
        [global::Android.Runtime.Register("currentDocID")]
        public static global::Com.Galredex.Orbitsdk.OrbitSDK.ORBIT4_DOC_ID CurrentDocID {
            get {
                // The returned wrapper reflects the object in the field at the moment of the call,
                // not a live binding to the field.
                return global::Java.Lang.Object.GetObject<global::Com.Galredex.Orbitsdk.OrbitSDK.ORBIT4_DOC_ID>(_members.StaticFields.GetObjectValue("currentDocID.Lcom/galredex/orbitsdk/OrbitSDK$ORBIT4_DOC_ID;").Handle, JniHandleOwnership.TransferLocalRef);
            }
            set {
                IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
                try {
                    _members.StaticFields.SetValue("currentDocID.Lcom/galredex/orbitsdk/OrbitSDK$ORBIT4_DOC_ID;", new Java.Interop.JniObjectReference (native_value));
                } finally {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
                }
            }
        }

        /// <summary>
        /// An int field whose meaning is defined by the Java code that reads it. This accessor
        /// passes any value, including negatives, through unchanged.
        /// </summary>
        [global::Android.Runtime.Register("dateFormat")]
        public static int DateFormat {
            get {
                return _members.StaticFields.GetInt32Value("dateFormat.I");
            }
            set {
                _members.StaticFields.SetValue("dateFormat.I", value);
            }
        }

        /// <summary>
        /// Plain int passthrough with no references to manage.
        /// </summary>
        [global::Android.Runtime.Register("detailTextColor")]
        public static int DetailTextColor {
            get {
                return _members.StaticFields.GetInt32Value("detailTextColor.I");
            }
            set {
                _members.StaticFields.SetValue("detailTextColor.I", value);
            }
        }

        /// <summary>
        /// The managed type is OrbitDetectState, but the descriptor names the Java class
        /// orbitDetectState. JNI resolves the descriptor, not the C# name, so it must match the
        /// Java class's own spelling independently of the managed type name.
        /// </summary>
        [global::Android.Runtime.Register("detectState")]
        public static global::Com.Galredex.Orbitsdk.OrbitSDK.OrbitDetectState DetectState {
            get {
                // If the descriptor's class part does not match the field's declared Java type
                // exactly, the lookup fails at run time rather than at build time.
                return global::Java.Lang.Object.GetObject<global::Com.Galredex.Orbitsdk.OrbitSDK.OrbitDetectState>(_members.StaticFields.GetObjectValue("detectState.Lcom/galredex/orbitsdk/OrbitSDK$orbitDetectState;").Handle, JniHandleOwnership.TransferLocalRef);
            }
            set {
                IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
                try {
                    _members.StaticFields.SetValue("detectState.Lcom/galredex/orbitsdk/OrbitSDK$orbitDetectState;", new Java.Interop.JniObjectReference (native_value));
                } finally {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
                }
            }
        }

        /// <summary>
        /// A boxed Boolean flag. A null in the field is distinct from false and comes back as a
        /// null reference.
        /// </summary>
        [global::Android.Runtime.Register("expiryDateValidation")]
        public static global::Java.Lang.Boolean ExpiryDateValidation {
            get {
                return global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean>(_members.StaticFields.GetObjectValue("expiryDateValidation.Ljava/lang/Boolean;").Handle, JniHandleOwnership.TransferLocalRef);
            }
            set {
                IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
                try {
                    _members.StaticFields.SetValue("expiryDateValidation.Ljava/lang/Boolean;", new Java.Interop.JniObjectReference (native_value));
                } finally {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
                }
            }
        }

        /// <summary>
        /// Same boxed Boolean marshalling. Each set creates exactly one local reference and deletes
        /// it in finally.
        /// </summary>
        [global::Android.Runtime.Register("extractFaceOffCard")]
        public static global::Java.Lang.Boolean ExtractFaceOffCard {
            get {
                return global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean>(_members.StaticFields.GetObjectValue("extractFaceOffCard.Ljava/lang/Boolean;").Handle, JniHandleOwnership.TransferLocalRef);
            }
            set {
                IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
                try {
                    _members.StaticFields.SetValue("extractFaceOffCard.Ljava/lang/Boolean;", new Java.Interop.JniObjectReference (native_value));
                } finally {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
                }
            }
        }

        /// <summary>
        /// An int field. An unset Java int reads as 0, which the getter returns like any other
        /// value.
        /// </summary>
        [global::Android.Runtime.Register("headerColor")]
        public static int HeaderColor {
            get {
                return _members.StaticFields.GetInt32Value("headerColor.I");
            }
            set {
                _members.StaticFields.SetValue("headerColor.I", value);
            }
        }

        /// <summary>
        /// A Boolean flag read and written independently of TxtBrandMark and the brand mark color
        /// and size fields.
        /// </summary>
        [global::Android.Runtime.Register("hideBrandMark")]
        public static global::Java.Lang.Boolean HideBrandMark {
            get {
                return global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean>(_members.StaticFields.GetObjectValue("hideBrandMark.Ljava/lang/Boolean;").Handle, JniHandleOwnership.TransferLocalRef);
            }
            set {
                IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
                try {
                    _members.StaticFields.SetValue("hideBrandMark.Ljava/lang/Boolean;", new Java.Interop.JniObjectReference (native_value));
                } finally {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
                }
            }
        }

        /// <summary>
        /// Stored separately from InfoTextSize and TxtInfoBar; no accessor here links them.
        /// </summary>
        [global::Android.Runtime.Register("infoTextColor")]
        public static int InfoTextColor {
            get {
                return _members.StaticFields.GetInt32Value("infoTextColor.I");
            }
            set {
                _members.StaticFields.SetValue("infoTextColor.I", value);
            }
        }

        /// <summary>
        /// An int written without unit conversion or bounds checks.
        /// </summary>
        [global::Android.Runtime.Register("infoTextSize")]
        public static int InfoTextSize {
            get {
                return _members.StaticFields.GetInt32Value("infoTextSize.I");
            }
            set {
                _members.StaticFields.SetValue("infoTextSize.I", value);
            }
        }

        /// <summary>
        /// Also writable from C#. A set overwrites whatever value the Java side keeps in this
        /// field, so any Java code that sets it itself will see the managed value until it writes
        /// again.
        /// </summary>
        [global::Android.Runtime.Register("isCreated")]
        public static global::Java.Lang.Boolean IsCreated {
            get {
                return global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean>(_members.StaticFields.GetObjectValue("isCreated.Ljava/lang/Boolean;").Handle, JniHandleOwnership.TransferLocalRef);
            }
            set {
                IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
                try {
                    _members.StaticFields.SetValue("isCreated.Ljava/lang/Boolean;", new Java.Interop.JniObjectReference (native_value));
                } finally {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
                }
            }
        }

        /// <summary>
        /// An ORBIT4_CUSTOM_BUTTON field, separate from the BtnManualImage bitmap field.
        /// </summary>
        [global::Android.Runtime.Register("manualEntryButton")]
        public static global::Com.Galredex.Orbitsdk.OrbitSDK.ORBIT4_CUSTOM_BUTTON ManualEntryButton {
            get {
                return global::Java.Lang.Object.GetObject<global::Com.Galredex.Orbitsdk.OrbitSDK.ORBIT4_CUSTOM_BUTTON>(_members.StaticFields.GetObjectValue("manualEntryButton.Lcom/galredex/orbitsdk/OrbitSDK$ORBIT4_CUSTOM_BUTTON;").Handle, JniHandleOwnership.TransferLocalRef);
            }
            set {
                IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
                try {
                    _members.StaticFields.SetValue("manualEntryButton.Lcom/galredex/orbitsdk/OrbitSDK$ORBIT4_CUSTOM_BUTTON;", new Java.Interop.JniObjectReference (native_value));
                } finally {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
                }
            }
        }

        /// <summary>
        /// Boxed Boolean. Callers should treat a null read as "not set" rather than as false.
        /// </summary>
        [global::Android.Runtime.Register("optimalDigitalCapture")]
        public static global::Java.Lang.Boolean OptimalDigitalCapture {
            get {
                return global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean>(_members.StaticFields.GetObjectValue("optimalDigitalCapture.Ljava/lang/Boolean;").Handle, JniHandleOwnership.TransferLocalRef);
            }
            set {
                IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
                try {
                    _members.StaticFields.SetValue("optimalDigitalCapture.Ljava/lang/Boolean;", new Java.Interop.JniObjectReference (native_value));
                } finally {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
                }
            }
        }

        /// <summary>
        /// An int field paired in name with OverlayHeaderLabelText and OverlayHeaderLabelTextSize.
        /// Each of the three is read and written on its own.
        /// </summary>
        [global::Android.Runtime.Register("overlayHeaderLabelColor")]
        public static int OverlayHeaderLabelColor {
            get {
                return _members.StaticFields.GetInt32Value("overlayHeaderLabelColor.I");
            }
            set {
                _members.StaticFields.SetValue("overlayHeaderLabelColor.I", value);
            }
        }

        /// <summary>
        /// String fields go through JNIEnv.GetString and JNIEnv.NewString instead of a
        /// Java.Lang.Object wrapper, so callers get an ordinary immutable .NET string. A later
        /// Java-side change to the field does not alter a string that has already been read.
        /// </summary>
        [global::Android.Runtime.Register("overlayHeaderLabelText")]
        public static string OverlayHeaderLabelText {
            get {
                // With TransferLocalRef, GetString takes over the local reference from
                // GetObjectValue and releases it after converting the text, so no separate delete
                // is needed.
                return JNIEnv.GetString (_members.StaticFields.GetObjectValue ("overlayHeaderLabelText.Ljava/lang/String;").Handle, JniHandleOwnership.TransferLocalRef);
            }
            set {
                // NewString builds a new Java String and returns a local reference to it. The
                // finally block deletes that reference once the field holds its own.
                IntPtr native_value = JNIEnv.NewString (value);
                try {
                    _members.StaticFields.SetValue("overlayHeaderLabelText.Ljava/lang/String;", new Java.Interop.JniObjectReference (native_value));
                } finally {
                    JNIEnv.DeleteLocalRef (native_value);
                }
            }
        }

        /// <summary>
        /// An int passed through unchanged, like the other size fields.
        /// </summary>
        [global::Android.Runtime.Register("overlayHeaderLabelTextSize")]
        public static int OverlayHeaderLabelTextSize {
            get {
                return _members.StaticFields.GetInt32Value("overlayHeaderLabelTextSize.I");
            }
            set {
                _members.StaticFields.SetValue("overlayHeaderLabelTextSize.I", value);
            }
        }

        /// <summary>
        /// An int field belonging to the sub label group; independent of OverlayHeaderLabelColor.
        /// </summary>
        [global::Android.Runtime.Register("overlaySubLabelColor")]
        public static int OverlaySubLabelColor {
            get {
                return _members.StaticFields.GetInt32Value("overlaySubLabelColor.I");
            }
            set {
                _members.StaticFields.SetValue("overlaySubLabelColor.I", value);
            }
        }

        /// <summary>
        /// Same String marshalling as OverlayHeaderLabelText. Each write creates a new Java String
        /// object rather than editing the old one.
        /// </summary>
        [global::Android.Runtime.Register("overlaySubLabelText")]
        public static string OverlaySubLabelText {
            get {
                return JNIEnv.GetString (_members.StaticFields.GetObjectValue ("overlaySubLabelText.Ljava/lang/String;").Handle, JniHandleOwnership.TransferLocalRef);
            }
            set {
                // The new Java String lives only through this local reference until SetValue
                // stores it, so the order of NewString, SetValue and DeleteLocalRef matters.
                IntPtr native_value = JNIEnv.NewString (value);
                try {
                    _members.StaticFields.SetValue("overlaySubLabelText.Ljava/lang/String;", new Java.Interop.JniObjectReference (native_value));
                } finally {
                    JNIEnv.DeleteLocalRef (native_value);
                }
            }
        }

        /// <summary>
        /// A plain int field read with GetInt32Value.
        /// </summary>
        [global::Android.Runtime.Register("overlaySubLabelTextSize")]
        public static int OverlaySubLabelTextSize {
            get {
                return _members.StaticFields.GetInt32Value("overlaySubLabelTextSize.I");
            }
            set {
                _members.StaticFields.SetValue("overlaySubLabelTextSize.I", value);
            }
        }

        /// <summary>
        /// Another ORBIT4_CUSTOM_BUTTON field, separate from the BtnRecaptureImage bitmap.
        /// </summary>
        [global::Android.Runtime.Register("recaptureButton")]
        public static global::Com.Galredex.Orbitsdk.OrbitSDK.ORBIT4_CUSTOM_BUTTON RecaptureButton {
            get {
                return global::Java.Lang.Object.GetObject<global::Com.Galredex.Orbitsdk.OrbitSDK.ORBIT4_CUSTOM_BUTTON>(_members.StaticFields.GetObjectValue("recaptureButton.Lcom/galredex/orbitsdk/OrbitSDK$ORBIT4_CUSTOM_BUTTON;").Handle, JniHandleOwnership.TransferLocalRef);
            }
            set {
                IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
                try {
                    _members.StaticFields.SetValue("recaptureButton.Lcom/galredex/orbitsdk/OrbitSDK$ORBIT4_CUSTOM_BUTTON;", new Java.Interop.JniObjectReference (native_value));
                } finally {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
                }
            }
        }

        /// <summary>
        /// This is a separate field from SupportBackside, and neither is set from the other in this
        /// code.
        /// </summary>
        [global::Android.Runtime.Register("scanBackSide")]
        public static global::Java.Lang.Boolean ScanBackSide {
            get {
                return global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean>(_members.StaticFields.GetObjectValue("scanBackSide.Ljava/lang/Boolean;").Handle, JniHandleOwnership.TransferLocalRef);
            }
            set {
                IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
                try {
                    _members.StaticFields.SetValue("scanBackSide.Ljava/lang/Boolean;", new Java.Interop.JniObjectReference (native_value));
                } finally {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
                }
            }
        }

        /// <summary>
        /// An ORBIT4_CUSTOM_BUTTON field; assigning an object stores its reference, not a copy.
        /// </summary>
        [global::Android.Runtime.Register("settingButton")]
        public static global::Com.Galredex.Orbitsdk.OrbitSDK.ORBIT4_CUSTOM_BUTTON SettingButton {
            get {
                return global::Java.Lang.Object.GetObject<global::Com.Galredex.Orbitsdk.OrbitSDK.ORBIT4_CUSTOM_BUTTON>(_members.StaticFields.GetObjectValue("settingButton.Lcom/galredex/orbitsdk/OrbitSDK$ORBIT4_CUSTOM_BUTTON;").Handle, JniHandleOwnership.TransferLocalRef);
            }
            set {
                IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
                try {
                    _members.StaticFields.SetValue("settingButton.Lcom/galredex/orbitsdk/OrbitSDK$ORBIT4_CUSTOM_BUTTON;", new Java.Interop.JniObjectReference (native_value));
                } finally {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
                }
            }
        }

        /// <summary>
        /// Boxed Boolean, independent of ShowPreviewScreen, even though the names are close.
        /// </summary>
        [global::Android.Runtime.Register("showCapturePreview")]
        public static global::Java.Lang.Boolean ShowCapturePreview {
            get {
                return global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean>(_members.StaticFields.GetObjectValue("showCapturePreview.Ljava/lang/Boolean;").Handle, JniHandleOwnership.TransferLocalRef);
            }
            set {
                IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
                try {
                    _members.StaticFields.SetValue("showCapturePreview.Ljava/lang/Boolean;", new Java.Interop.JniObjectReference (native_value));
                } finally {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
                }
            }
        }

        /// <summary>
        /// Boxed Boolean read through its own descriptor.
        /// </summary>
        [global::Android.Runtime.Register("showOverlayImage")]
        public static global::Java.Lang.Boolean ShowOverlayImage {
            get {
                return global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean>(_members.StaticFields.GetObjectValue("showOverlayImage.Ljava/lang/Boolean;").Handle, JniHandleOwnership.TransferLocalRef);
            }
            set {
                IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
                try {
                    _members.StaticFields.SetValue("showOverlayImage.Ljava/lang/Boolean;", new Java.Interop.JniObjectReference (native_value));
                } finally {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
                }
            }
        }

        /// <summary>
        /// Separate from ShowCapturePreview; each has its own Java static field.
        /// </summary>
        [global::Android.Runtime.Register("showPreviewScreen")]
        public static global::Java.Lang.Boolean ShowPreviewScreen {
            get {
                return global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean>(_members.StaticFields.GetObjectValue("showPreviewScreen.Ljava/lang/Boolean;").Handle, JniHandleOwnership.TransferLocalRef);
            }
            set {
                IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
                try {
                    _members.StaticFields.SetValue("showPreviewScreen.Ljava/lang/Boolean;", new Java.Interop.JniObjectReference (native_value));
                } finally {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
                }
            }
        }

        /// <summary>
        /// Boxed Boolean. A null read means the Java field holds no Boolean object.
        /// </summary>
        [global::Android.Runtime.Register("supportBackside")]
        public static global::Java.Lang.Boolean SupportBackside {
            get {
                // Ownership of the local reference passes to the wrapper, so the caller does not
                // release it.
                return global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean>(_members.StaticFields.GetObjectValue("supportBackside.Ljava/lang/Boolean;").Handle, JniHandleOwnership.TransferLocalRef);
            }
            set {
                IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
                try {
                    _members.StaticFields.SetValue("supportBackside.Ljava/lang/Boolean;", new Java.Interop.JniObjectReference (native_value));
                } finally {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
                }
            }
        }

        /// <summary>
        /// An int passthrough; an unset field reads 0.
        /// </summary>
        [global::Android.Runtime.Register("titleTextColor")]
        public static int TitleTextColor {
            get {
                return _members.StaticFields.GetInt32Value("titleTextColor.I");
            }
            set {
                _members.StaticFields.SetValue("titleTextColor.I", value);
            }
        }

        /// <summary>
        /// String field. Setting it replaces the Java reference with a newly built Java String.
        /// </summary>
        [global::Android.Runtime.Register("txtBrandMark")]
        public static string TxtBrandMark {
            get {
                // Returns a converted .NET copy of the text, so edits to the field after this call
                // are not reflected in the returned value.
                return JNIEnv.GetString (_members.StaticFields.GetObjectValue ("txtBrandMark.Ljava/lang/String;").Handle, JniHandleOwnership.TransferLocalRef);
            }
            set {
                IntPtr native_value = JNIEnv.NewString (value);
                try {
                    _members.StaticFields.SetValue("txtBrandMark.Ljava/lang/String;", new Java.Interop.JniObjectReference (native_value));
                } finally {
                    JNIEnv.DeleteLocalRef (native_value);
                }
            }
        }

        /// <summary>
        /// Same String pattern as TxtBrandMark, with its own descriptor.
        /// </summary>
        [global::Android.Runtime.Register("txtInfoBar")]
        public static string TxtInfoBar {
            get {
                return JNIEnv.GetString (_members.StaticFields.GetObjectValue ("txtInfoBar.Ljava/lang/String;").Handle, JniHandleOwnership.TransferLocalRef);
            }
            set {
                // One Java String and one local reference are created per write, and the reference
                // is deleted in finally.
                IntPtr native_value = JNIEnv.NewString (value);
                try {
                    _members.StaticFields.SetValue("txtInfoBar.Ljava/lang/String;", new Java.Interop.JniObjectReference (native_value));
                } finally {
                    JNIEnv.DeleteLocalRef (native_value);
                }
            }
        }

        /// <summary>
        /// The last of the six ORBIT4_CUSTOM_BUTTON fields; separate from the BtnUseButtonImage
        /// bitmap.
        /// </summary>
        [global::Android.Runtime.Register("useThisImageButton")]
        public static global::Com.Galredex.Orbitsdk.OrbitSDK.ORBIT4_CUSTOM_BUTTON UseThisImageButton {
            get {
                return global::Java.Lang.Object.GetObject<global::Com.Galredex.Orbitsdk.OrbitSDK.ORBIT4_CUSTOM_BUTTON>(_members.StaticFields.GetObjectValue("useThisImageButton.Lcom/galredex/orbitsdk/OrbitSDK$ORBIT4_CUSTOM_BUTTON;").Handle, JniHandleOwnership.TransferLocalRef);
            }
            set {
                IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
                try {
                    _members.StaticFields.SetValue("useThisImageButton.Lcom/galredex/orbitsdk/OrbitSDK$ORBIT4_CUSTOM_BUTTON;", new Java.Interop.JniObjectReference (native_value));
                } finally {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
                }
            }
        }

        /// <summary>
        /// The JNI handle of the Java class, owned by _members. Callers must not delete it, and it
        /// stays valid as long as the peer members object that owns it.
        /// </summary>
        internal static IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// Returns the shared static table, so instance-level Java.Interop calls on any CContext
        /// resolve members against the same Java class.
        /// </summary>
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        /// <summary>
        /// The runtime compares an object's type against ThresholdClass and ThresholdType to tell
        /// an exact CContext from a managed subclass. Returning this class's own handle and type
        /// anchors that comparison at CContext.
        /// </summary>
        protected override IntPtr ThresholdClass {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        /// <summary>
        /// This is the managed type registered in _members, which is typeof(CContext).
        /// </summary>
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Wraps a Java object that already exists. transfer says whether this wrapper takes over
        /// the given reference or leaves it with the caller, and no new Java object is created on
        /// this path.
        /// </summary>
        protected CContext (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        /// <summary>
        /// Binds this constructor to the Java no-argument constructor, whose JNI signature is ()V.
        /// </summary>
        [global::Android.Runtime.Register (".ctor", "()V", "")]
        public unsafe CContext () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // Handle is already set when the Java object was created first and this managed
            // constructor runs to attach to it. Returning here avoids creating a second Java
            // instance.
            if (Handle != IntPtr.Zero)
                return;

            try {
                // Passing GetType() rather than typeof(CContext) lets a managed subclass get an
                // instance of its own Java class. The call allocates the Java object and returns a
                // local reference to it.
                var __r = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
                // The handle must be set before FinishCreateInstance, so that the managed object
                // is already the registered peer of the new Java object while the Java constructor
                // runs.
                SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                // Runs the Java no-argument constructor on the object allocated above, completing
                // creation.
                _members.InstanceMethods.FinishCreateInstance ("()V", this, null);
            } finally {
            }
        }

        /// <summary>
        /// Declared last but initialized before any static property or constructor runs, because
        /// static field initializers run before the type is first used. Every accessor and
        /// constructor in this class depends on it, and it finds fields and methods by the
        /// name-and-signature strings they pass.
        /// </summary>
        internal static readonly Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/galredex/orbitsdk/CContext", typeof (CContext));
    }
}
