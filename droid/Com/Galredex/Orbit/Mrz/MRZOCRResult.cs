/*
 * Wraps a Java object that holds the result of an MRZ scan and is Android Parcelable, so managed
 * code can read and write its fields and call its Java methods through JNI. Every field property
 * sends a JNI field id to one of four private helpers, and these read or write the Java instance
 * field through the shared `_members` metadata. `DescribeContents` and `WriteToParcel` call the
 * Java methods. The static `n_` callbacks work in the other direction: they take calls from Java
 * and route them to those managed virtuals, so an override in a managed subclass runs. The
 * `Parcel` constructor builds a new Java instance from parcel data.
 */
using System;
using Android.OS;
using Android.Runtime;
using Java.Interop;

namespace Com.Galredex.Orbit.Mrz
{
    [Register("com/galredex/orbit/mrz/MRZOCRResult", DoNotGenerateAcw = true)]
    public class MRZOCRResult : Java.Lang.Object, IParcelable
    {
        /// <summary>
        /// Holds the JNI class and member lookups that every field read, field write, method call
        /// and constructor in this class goes through. The class name string must match the Java
        /// class's binary name, or the lookups fail at runtime.
        /// </summary>
        internal static readonly JniPeerMembers _members = new XAPeerMembers("com/galredex/orbit/mrz/MRZOCRResult", typeof(MRZOCRResult));

        /// <summary>
        /// These start out null. The handler methods named in the `Register` attributes create each
        /// delegate on first use and then reuse it.
        /// </summary>
        private static Delegate cb_describeContents;
        private static Delegate cb_writeToParcel_Landroid_os_Parcel_I;

        internal static IntPtr class_ref => _members.JniPeerType.PeerReference.Handle;

        public override JniPeerMembers JniPeerMembers => _members;

        protected override IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;

        protected override Type ThresholdType => _members.ManagedPeerType;

        /// <summary>
        /// Reads the static `CREATOR` field. `TransferLocalRef` hands the local reference from the
        /// field read to the returned wrapper, which releases it.
        /// </summary>
        [Register("CREATOR")]
        public static IParcelableCreator Creator =>
            Java.Lang.Object.GetObject<IParcelableCreator>(_members.StaticFields.GetObjectValue("CREATOR.Landroid/os/Parcelable$Creator;").Handle, JniHandleOwnership.TransferLocalRef);

        [Register("cardType")]
        public ResultField CardType
        {
            // A field id is "name.descriptor". The part after the dot is the JNI type descriptor,
            // and it must match the Java field's declared type or the field lookup fails.
            get => GetResultField("cardType.Lcom/galredex/orbit/mrz/ResultField;");
            set => SetResultField("cardType.Lcom/galredex/orbit/mrz/ResultField;", value);
        }

        [Register("countryOfIssue")]
        public ResultField CountryOfIssue
        {
            get => GetResultField("countryOfIssue.Lcom/galredex/orbit/mrz/ResultField;");
            set => SetResultField("countryOfIssue.Lcom/galredex/orbit/mrz/ResultField;", value);
        }

        [Register("dateOfBirth")]
        public ResultField DateOfBirth
        {
            get => GetResultField("dateOfBirth.Lcom/galredex/orbit/mrz/ResultField;");
            set => SetResultField("dateOfBirth.Lcom/galredex/orbit/mrz/ResultField;", value);
        }

        [Register("dateOfExpiry")]
        public ResultField DateOfExpiry
        {
            get => GetResultField("dateOfExpiry.Lcom/galredex/orbit/mrz/ResultField;");
            set => SetResultField("dateOfExpiry.Lcom/galredex/orbit/mrz/ResultField;", value);
        }

        [Register("documentNumber")]
        public ResultField DocumentNumber
        {
            get => GetResultField("documentNumber.Lcom/galredex/orbit/mrz/ResultField;");
            set => SetResultField("documentNumber.Lcom/galredex/orbit/mrz/ResultField;", value);
        }

        [Register("documentType")]
        public ResultField DocumentType
        {
            get => GetResultField("documentType.Lcom/galredex/orbit/mrz/ResultField;");
            set => SetResultField("documentType.Lcom/galredex/orbit/mrz/ResultField;", value);
        }

        [Register("firstName")]
        public ResultField FirstName
        {
            get => GetResultField("firstName.Lcom/galredex/orbit/mrz/ResultField;");
            set => SetResultField("firstName.Lcom/galredex/orbit/mrz/ResultField;", value);
        }

        [Register("lastName")]
        public ResultField LastName
        {
            get => GetResultField("lastName.Lcom/galredex/orbit/mrz/ResultField;");
            set => SetResultField("lastName.Lcom/galredex/orbit/mrz/ResultField;", value);
        }

        [Register("middleName")]
        public ResultField MiddleName
        {
            get => GetResultField("middleName.Lcom/galredex/orbit/mrz/ResultField;");
            set => SetResultField("middleName.Lcom/galredex/orbit/mrz/ResultField;", value);
        }

        [Register("nationality")]
        public ResultField Nationality
        {
            get => GetResultField("nationality.Lcom/galredex/orbit/mrz/ResultField;");
            set => SetResultField("nationality.Lcom/galredex/orbit/mrz/ResultField;", value);
        }

        [Register("personalNumber")]
        public ResultField PersonalNumber
        {
            get => GetResultField("personalNumber.Lcom/galredex/orbit/mrz/ResultField;");
            set => SetResultField("personalNumber.Lcom/galredex/orbit/mrz/ResultField;", value);
        }

        /// <summary>
        /// `ResultString`, `StatusCode` and `StatusMessage` are plain Java strings, so they use the
        /// string helpers rather than the `ResultField` helpers.
        /// </summary>
        [Register("resultString")]
        public string ResultString
        {
            get => GetStringField("resultString.Ljava/lang/String;");
            set => SetStringField("resultString.Ljava/lang/String;", value);
        }

        [Register("sex")]
        public ResultField Sex
        {
            get => GetResultField("sex.Lcom/galredex/orbit/mrz/ResultField;");
            set => SetResultField("sex.Lcom/galredex/orbit/mrz/ResultField;", value);
        }

        [Register("statusCode")]
        public string StatusCode
        {
            get => GetStringField("statusCode.Ljava/lang/String;");
            set => SetStringField("statusCode.Ljava/lang/String;", value);
        }

        [Register("statusMessage")]
        public string StatusMessage
        {
            get => GetStringField("statusMessage.Ljava/lang/String;");
            set => SetStringField("statusMessage.Ljava/lang/String;", value);
        }

        [Register("validation")]
        public ResultField Validation
        {
            get => GetResultField("validation.Lcom/galredex/orbit/mrz/ResultField;");
            set => SetResultField("validation.Lcom/galredex/orbit/mrz/ResultField;", value);
        }

        /// <summary>
        /// The runtime uses this constructor to wrap a Java object that already exists. `transfer`
        /// decides whether the wrapper takes ownership of `javaReference`.
        /// </summary>
        protected MRZOCRResult(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        [Register(".ctor", "(Landroid/os/Parcel;)V", "")]
        protected unsafe MRZOCRResult(Parcel p0) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            const string signature = "(Landroid/os/Parcel;)V";

            // A nonzero handle means a Java instance is already bound to this wrapper. Creating a
            // second one would leave the first one unused.
            if (Handle != IntPtr.Zero)
                return;

            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            // A null parcel is passed to the Java constructor as a null JNI reference.
            args[0] = new JniArgumentValue(p0 == null ? IntPtr.Zero : p0.Handle);
            JniObjectReference reference = _members.InstanceMethods.StartCreateInstance(signature, GetType(), args);
            // The handle has to be bound between the start and finish steps so that
            // `FinishCreateInstance` works on this peer.
            SetHandle(reference.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance(signature, this, args);
        }

        /// <summary>
        /// Builds, on first request only, the delegate that the runtime registers as the native
        /// implementation of `describeContents`.
        /// </summary>
        private static Delegate GetDescribeContentsHandler()
        {
            if (cb_describeContents == null)
                cb_describeContents = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, int>(n_DescribeContents));
            return cb_describeContents;
        }

        private static int n_DescribeContents(IntPtr jnienv, IntPtr native__this)
        {
            // Finds the managed peer for the Java `this` without taking ownership of the borrowed
            // reference. The call is virtual, so a managed override is honoured.
            MRZOCRResult self = Java.Lang.Object.GetObject<MRZOCRResult>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return self.DescribeContents();
        }

        [Register("describeContents", "()I", "GetDescribeContentsHandler")]
        public virtual unsafe int DescribeContents()
        {
            // There are no arguments, so `null` is passed in place of an argument array.
            return _members.InstanceMethods.InvokeVirtualInt32Method("describeContents.()I", this, null);
        }

        private static Delegate GetWriteToParcel_Landroid_os_Parcel_IHandler()
        {
            if (cb_writeToParcel_Landroid_os_Parcel_I == null)
                cb_writeToParcel_Landroid_os_Parcel_I = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr, int>(n_WriteToParcel_Landroid_os_Parcel_I));
            return cb_writeToParcel_Landroid_os_Parcel_I;
        }

        /// <summary>
        /// Entry point for Java calls to `writeToParcel`. Both object references are borrowed from
        /// the Java caller, which is why `DoNotTransfer` is used for each.
        /// </summary>
        private static void n_WriteToParcel_Landroid_os_Parcel_I(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int native_p1)
        {
            MRZOCRResult self = Java.Lang.Object.GetObject<MRZOCRResult>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            Parcel parcel = Java.Lang.Object.GetObject<Parcel>(native_p0, JniHandleOwnership.DoNotTransfer);
            // The Java int is cast straight to the enum. Bits the enum does not name pass through
            // unchanged.
            ParcelableWriteFlags flags = (ParcelableWriteFlags)native_p1;
            self.WriteToParcel(parcel, flags);
        }

        [Register("writeToParcel", "(Landroid/os/Parcel;I)V", "GetWriteToParcel_Landroid_os_Parcel_IHandler")]
        public virtual unsafe void WriteToParcel(Parcel p0, [GeneratedEnum] ParcelableWriteFlags p1)
        {
            // Two slots hold the arguments: the parcel handle (zero for null) and the flags
            // widened to a plain int, which matches the `(Landroid/os/Parcel;I)V` signature.
            JniArgumentValue* args = stackalloc JniArgumentValue[2];
            args[0] = new JniArgumentValue(p0 == null ? IntPtr.Zero : p0.Handle);
            args[1] = new JniArgumentValue((int)p1);
            _members.InstanceMethods.InvokeVirtualVoidMethod("writeToParcel.(Landroid/os/Parcel;I)V", this, args);
        }

        private ResultField GetResultField(string fieldId)
        {
            // The field read returns a new local reference. `TransferLocalRef` lets the wrapper
            // own it and release it, so repeated getter calls don't build up local references.
            return Java.Lang.Object.GetObject<ResultField>(_members.InstanceFields.GetObjectValue(fieldId, this).Handle, JniHandleOwnership.TransferLocalRef);
        }

        private void SetResultField(string fieldId, ResultField value)
        {
            // Makes a local reference to the value's Java object, or a zero handle when `value` is
            // null, which stores null in the field. The Java field keeps its own reference after
            // the store, so the local one is deleted in `finally` even if the write throws.
            IntPtr nativeValue = JNIEnv.ToLocalJniHandle(value);
            try
            {
                _members.InstanceFields.SetValue(fieldId, this, new JniObjectReference(nativeValue));
            }
            finally
            {
                JNIEnv.DeleteLocalRef(nativeValue);
            }
        }

        private string GetStringField(string fieldId)
        {
            // Turns the local reference to the Java string into a managed string and releases that
            // reference through `TransferLocalRef`.
            return JNIEnv.GetString(_members.InstanceFields.GetObjectValue(fieldId, this).Handle, JniHandleOwnership.TransferLocalRef);
        }

        private void SetStringField(string fieldId, string value)
        {
            // Creates a new Java string as a local reference. It is only needed until the field
            // store finishes, so it is deleted in `finally` even if the store throws.
            IntPtr nativeValue = JNIEnv.NewString(value);
            try
            {
                _members.InstanceFields.SetValue(fieldId, this, new JniObjectReference(nativeValue));
            }
            finally
            {
                JNIEnv.DeleteLocalRef(nativeValue);
            }
        }
    }
}
