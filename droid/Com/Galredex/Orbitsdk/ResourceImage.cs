/*
 * Exposes a Java class of static image helpers and settings to .NET, forwarding every member
 * across JNI instead of holding any state in managed code. Static fields (a HashMap and five int
 * colors) are read or written on each property access through the shared _members table. Each
 * static method packs its arguments into a stack-allocated JNI argument array, invokes the Java
 * method by name and signature, and wraps any returned Java reference as a managed object. Managed
 * strings are turned into Java local references that a finally block deletes once the call returns
 * or throws. The nested IMAGE_ID type mirrors a Java enum the same way, with its own member table,
 * one property per constant, and valueOf/values lookups.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Android.Graphics;
using Android.Runtime;
using Java.Interop;

namespace Com.Galredex.Orbitsdk
{
	// Metadata.xml XPath class reference: path="/package/class[@name='ResourceImage']"
	[global::Android.Runtime.Register ("com/galredex/orbitsdk/ResourceImage", DoNotGenerateAcw=true)]
	public class ResourceImage : global::Java.Lang.Object
	{
		// Metadata.xml XPath field reference: path="/package/class[@name='ResourceImage']/field[@name='RES_IMAGE_MAP']"
		[Register ("RES_IMAGE_MAP")]
		public static global::System.Collections.IDictionary ResImageMap {
			get {
				// Reads the static Java field each time the property is accessed, so every call
				// returns a fresh wrapper over whatever map the Java side holds at that moment.
				// The "RES_IMAGE_MAP.Ljava/util/HashMap;" key pairs the field name with its JNI
				// type, and that type must match the Java declaration or the field lookup fails.
				// TransferLocalRef hands the local reference to the wrapper, so this getter does
				// not release it itself.
				return global::Android.Runtime.JavaDictionary.FromJniHandle(_members.StaticFields.GetObjectValue ("RES_IMAGE_MAP.Ljava/util/HashMap;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/package/class[@name='ResourceImage']/field[@name='sCUSTOM_COLOR1']"
		[Register ("sCUSTOM_COLOR1")]
		public static int SCUSTOMCOLOR1 {
			// The ".I" suffix is the JNI type code for a Java int, so the getter reads a 32-bit
			// value directly from the Java static field and keeps no managed copy.
			get { return _members.StaticFields.GetInt32Value ("sCUSTOM_COLOR1.I"); }
			// Writes straight through to the Java static field, so Java code that reads
			// sCUSTOM_COLOR1 sees the new value as soon as this setter returns.
			set { _members.StaticFields.SetValue ("sCUSTOM_COLOR1.I", value); }
		}

		// Metadata.xml XPath field reference: path="/package/class[@name='ResourceImage']/field[@name='sCUSTOM_COLOR2']"
		[Register ("sCUSTOM_COLOR2")]
		public static int SCUSTOMCOLOR2 {
			// Reads and writes the Java static int the same way as SCUSTOMCOLOR1, only under the
			// field name sCUSTOM_COLOR2.
			get { return _members.StaticFields.GetInt32Value ("sCUSTOM_COLOR2.I"); }
			set { _members.StaticFields.SetValue ("sCUSTOM_COLOR2.I", value); }
		}

		// Metadata.xml XPath field reference: path="/package/class[@name='ResourceImage']/field[@name='sCUSTOM_COLOR3']"
		[Register ("sCUSTOM_COLOR3")]
		public static int SCUSTOMCOLOR3 {
			// Reads and writes the sCUSTOM_COLOR3 static int on each access.
			get { return _members.StaticFields.GetInt32Value ("sCUSTOM_COLOR3.I"); }
			set { _members.StaticFields.SetValue ("sCUSTOM_COLOR3.I", value); }
		}

		// Metadata.xml XPath field reference: path="/package/class[@name='ResourceImage']/field[@name='sCUSTOM_COLOR4']"
		[Register ("sCUSTOM_COLOR4")]
		public static int SCUSTOMCOLOR4 {
			// Reads and writes the sCUSTOM_COLOR4 static int on each access.
			get { return _members.StaticFields.GetInt32Value ("sCUSTOM_COLOR4.I"); }
			set { _members.StaticFields.SetValue ("sCUSTOM_COLOR4.I", value); }
		}

		// Metadata.xml XPath field reference: path="/package/class[@name='ResourceImage']/field[@name='sCUSTOM_COLOR5']"
		[Register ("sCUSTOM_COLOR5")]
		public static int SCUSTOMCOLOR5 {
			// Reads and writes the sCUSTOM_COLOR5 static int on each access. All five color
			// properties share the single _members table, so a new one must use the exact Java
			// field name followed by ".I".
			get { return _members.StaticFields.GetInt32Value ("sCUSTOM_COLOR5.I"); }
			set { _members.StaticFields.SetValue ("sCUSTOM_COLOR5.I", value); }
		}

		/// <summary>
		/// Hides the inherited class_ref with the JNI class handle taken from _members, so callers
		/// in this assembly get the Java class for ResourceImage and not the one for the base type.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returns the member table that resolves this class's fields and methods, which lets the
		/// Java.Lang.Object base route its own lookups through the same class.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Supplies the Java class handle that the base Object compares with an instance's runtime
		/// class to tell a plain ResourceImage apart from a managed subclass.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// The managed counterpart of ThresholdClass. The two properties must name the same binding
		/// type, or the base may treat a plain instance as a subclass.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime to wrap a Java object that already exists. The transfer value tells
		/// the base whether to adopt or copy the incoming reference, so no Java constructor runs
		/// here.
		/// </summary>
		protected ResourceImage (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/package/class[@name='ResourceImage']/constructor[@name='ResourceImage']"
		[Register (".ctor", "()V", "")]
		public unsafe ResourceImage () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base call above leaves the handle at zero, so a non-zero handle here means the
			// object was already bound to a Java instance before the body ran. Returning early
			// keeps a second Java object from being created and bound over it.
			if (Handle != IntPtr.Zero)
				return;

			// Passing GetType() rather than typeof(ResourceImage) lets StartCreateInstance pick
			// the Java class for the actual runtime type, so a managed subclass is created as its
			// own Java class. The "()V" signature selects the Java no-argument constructor.
			var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			// Binds the new Java object to this wrapper before construction finishes.
			// FinishCreateInstance needs this, because it looks the Java object up through this
			// wrapper.
			SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
			// Completes the Java side of construction by running the "()V" constructor on the
			// bound object, so the order Start, SetHandle, Finish must stay as written.
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		// Metadata.xml XPath method reference: path="/package/class[@name='ResourceImage']/method[@name='getBackground' and count(parameter)=0]"
		public static unsafe global::Android.Graphics.Drawables.Drawable Background {
			// Registers the getter under the Java method getBackground. Because the Java side
			// exposes it as a method, each property read makes a new static call and nothing is
			// cached.
			[Register ("getBackground", "()Landroid/graphics/drawable/Drawable;", "GetGetBackgroundHandler")]
			get {
				const string __id = "getBackground.()Landroid/graphics/drawable/Drawable;";
				// A null argument pointer is valid here because getBackground takes no parameters.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// Wraps the returned local reference as a Drawable and hands ownership of that
				// reference to the wrapper through TransferLocalRef.
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.Drawables.Drawable> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/package/class[@name='ResourceImage']/method[@name='convertBse64ToBitmap' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.content.Context']]"
		[Register ("convertBse64ToBitmap", "(Ljava/lang/String;Landroid/content/Context;)Landroid/graphics/Bitmap;", "")]
		public static unsafe global::Android.Graphics.Bitmap ConvertBse64ToBitmap (string? p0, global::Android.Content.Context? p1)
		{
			// Creates a Java string local reference from the managed string. It has to outlive the
			// call below, which is why it is released in the finally block rather than right after
			// the arguments are built.
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			try {
				// Stack allocation keeps the two JNI argument slots off the heap. The pointer is
				// only used during this call and is never stored.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				// A null managed Context is sent as a zero handle, which Java receives as null.
				// Otherwise the wrapper's existing handle is passed without creating a new
				// reference.
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				// The id joins the Java method name and its JNI signature. It must match the Java
				// declaration exactly, including the name convertBse64ToBitmap as spelled.
				const string __id = "convertBse64ToBitmap.(Ljava/lang/String;Landroid/content/Context;)Landroid/graphics/Bitmap;";
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// The Bitmap wrapper takes ownership of the returned local reference, so only the
				// string argument needs cleanup here.
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Runs on both the normal and the exception path, so a Java exception from the
				// call never leaks the string local reference.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		// Metadata.xml XPath method reference: path="/package/class[@name='ResourceImage']/method[@name='decodeResourceImageFromBase64' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.content.Context']]"
		[Register ("decodeResourceImageFromBase64", "(Ljava/lang/String;Landroid/content/Context;)Landroid/graphics/Bitmap;", "")]
		public static unsafe global::Android.Graphics.Bitmap DecodeResourceImageFromBase64 (string? p0, global::Android.Content.Context? p1)
		{
			// Follows the same pattern as ConvertBse64ToBitmap: a string local reference is
			// created, passed as the first argument, and deleted in the finally block.
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				// A null Context becomes a zero handle, so whether a null Context is accepted is
				// decided by the Java method.
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				const string __id = "decodeResourceImageFromBase64.(Ljava/lang/String;Landroid/content/Context;)Landroid/graphics/Bitmap;";
				// Calls the Java static decodeResourceImageFromBase64 and gets back a Bitmap
				// reference that is wrapped on the next line.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Deletes only the string reference created above. The Context handle belongs to
				// its managed wrapper and is left alone.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		// Metadata.xml XPath method reference: path="/package/class[@name='ResourceImage']/method[@name='drawBitmap' and count(parameter)=4 and parameter[1][@type='android.graphics.Canvas'] and parameter[2][@type='android.graphics.Bitmap'] and parameter[3][@type='android.graphics.Rect'] and parameter[4][@type='float']]"
		[Register ("drawBitmap", "(Landroid/graphics/Canvas;Landroid/graphics/Bitmap;Landroid/graphics/Rect;F)V", "")]
		public static unsafe void DrawBitmap (global::Android.Graphics.Canvas? p0, global::Android.Graphics.Bitmap? p1, global::Android.Graphics.Rect? p2, float p3)
		{
			// The JNI signature lists Canvas, Bitmap and Rect as object types and ends in "F)V": a
			// float parameter and no return value.
			const string __id = "drawBitmap.(Landroid/graphics/Canvas;Landroid/graphics/Bitmap;Landroid/graphics/Rect;F)V";
			// Four slots, one per Java parameter in declaration order. The order of the array
			// entries below must follow the signature, or JNI will read the wrong value as each
			// argument.
			JniArgumentValue* __args = stackalloc JniArgumentValue [4];
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			// Every object argument maps null to a zero handle, so any of the three may arrive as
			// null on the Java side.
			__args [2] = new JniArgumentValue ((p2 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
			// Passed as a JNI float by value. No reference is created, so nothing needs deleting
			// and the method has no try/finally.
			__args [3] = new JniArgumentValue (p3);
			// No value comes back. A Java exception thrown by drawBitmap surfaces from this call
			// as a managed exception.
			_members.StaticMethods.InvokeVoidMethod (__id, __args);
		}

		// Metadata.xml XPath method reference: path="/package/class[@name='ResourceImage']/method[@name='drawFlash' and count(parameter)=4 and parameter[1][@type='android.graphics.Canvas'] and parameter[2][@type='float'] and parameter[3][@type='float'] and parameter[4][@type='boolean']]"
		[Register ("drawFlash", "(Landroid/graphics/Canvas;FFZ)V", "")]
		public static unsafe void DrawFlash (global::Android.Graphics.Canvas? p0, float p1, float p2, bool p3)
		{
			// The signature "(Landroid/graphics/Canvas;FFZ)V" means a Canvas, two floats and a
			// Java boolean, with no return value.
			const string __id = "drawFlash.(Landroid/graphics/Canvas;FFZ)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [4];
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JniArgumentValue (p1);
			__args [2] = new JniArgumentValue (p2);
			// The managed bool fills the JNI boolean slot that matches "Z" in the signature.
			__args [3] = new JniArgumentValue (p3);
			_members.StaticMethods.InvokeVoidMethod (__id, __args);
		}

		// Metadata.xml XPath method reference: path="/package/class[@name='ResourceImage']/method[@name='drawImage' and count(parameter)=4 and parameter[1][@type='android.graphics.Canvas'] and parameter[2][@type='android.graphics.Bitmap'] and parameter[3][@type='float'] and parameter[4][@type='float']]"
		[Register ("drawImage", "(Landroid/graphics/Canvas;Landroid/graphics/Bitmap;FF)V", "")]
		public static unsafe void DrawImage (global::Android.Graphics.Canvas? p0, global::Android.Graphics.Bitmap? p1, float p2, float p3)
		{
			// The signature ends "FF)V": after the Canvas and Bitmap come two float values, passed
			// in the order p2 then p3.
			const string __id = "drawImage.(Landroid/graphics/Canvas;Landroid/graphics/Bitmap;FF)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [4];
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			__args [2] = new JniArgumentValue (p2);
			__args [3] = new JniArgumentValue (p3);
			// As in DrawBitmap, only existing handles and primitive values are passed, so there
			// are no local references to release afterwards.
			_members.StaticMethods.InvokeVoidMethod (__id, __args);
		}

		// Metadata.xml XPath method reference: path="/package/class[@name='ResourceImage']/method[@name='encodeBitmapToBase64' and count(parameter)=1 and parameter[1][@type='android.graphics.Bitmap']]"
		[Register ("encodeBitmapToBase64", "(Landroid/graphics/Bitmap;)Ljava/lang/String;", "")]
		public static unsafe string EncodeBitmapToBase64 (global::Android.Graphics.Bitmap? p0)
		{
			// Takes a single Bitmap and returns a Java String, as the trailing
			// "Ljava/lang/String;" in the signature shows.
			const string __id = "encodeBitmapToBase64.(Landroid/graphics/Bitmap;)Ljava/lang/String;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			// Converts the returned Java string into a managed string and releases the local
			// reference in the same step through TransferLocalRef.
			return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/package/class[@name='ResourceImage']/method[@name='encodeResourceImageToBase64' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='android.content.Context']]"
		[Register ("encodeResourceImageToBase64", "(ILandroid/content/Context;)Ljava/lang/String;", "")]
		public static unsafe string EncodeResourceImageToBase64 (int p0, global::Android.Content.Context? p1)
		{
			// The leading "I" in the signature means the first parameter is a Java int, so p0 is
			// passed by value as a 32-bit integer.
			const string __id = "encodeResourceImageToBase64.(ILandroid/content/Context;)Ljava/lang/String;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			// Sent without conversion. No range check is made here, so any int value reaches the
			// Java method unchanged.
			__args [0] = new JniArgumentValue (p0);
			__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			// Returns the Java result as a managed string, releasing the local reference in the
			// process.
			return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath class reference: path="/package/class[@name='ResourceImage$IMAGE_ID']"
		[global::Android.Runtime.Register ("com/galredex/orbitsdk/ResourceImage$IMAGE_ID", DoNotGenerateAcw=true)]
		public sealed class IMAGE_ID : global::Java.Lang.Enum
		{

			// Metadata.xml XPath field reference: path="/package/class[@name='ResourceImage$IMAGE_ID']/field[@name='RES_CARD_IMAGE']"
			[Register ("RES_CARD_IMAGE")]
			public static global::Com.Galredex.Orbitsdk.ResourceImage.IMAGE_ID ResCardImage {
				// Each enum constant property reads the matching Java static field on every access
				// and wraps the returned enum instance as a managed IMAGE_ID. Inside this nested
				// class, _members refers to the nested table, so the lookup targets the enum class
				// and not ResourceImage.
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Galredex.Orbitsdk.ResourceImage.IMAGE_ID>(_members.StaticFields.GetObjectValue ("RES_CARD_IMAGE.Lcom/galredex/orbitsdk/ResourceImage$IMAGE_ID;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/package/class[@name='ResourceImage$IMAGE_ID']/field[@name='RES_IMAGE_BACK']"
			[Register ("RES_IMAGE_BACK")]
			public static global::Com.Galredex.Orbitsdk.ResourceImage.IMAGE_ID ResImageBack {
				// Reads the RES_IMAGE_BACK constant in the same way, with the field type given as
				// the enum's JNI name.
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Galredex.Orbitsdk.ResourceImage.IMAGE_ID>(_members.StaticFields.GetObjectValue ("RES_IMAGE_BACK.Lcom/galredex/orbitsdk/ResourceImage$IMAGE_ID;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/package/class[@name='ResourceImage$IMAGE_ID']/field[@name='RES_IMAGE_CAMERASWITCH']"
			[Register ("RES_IMAGE_CAMERASWITCH")]
			public static global::Com.Galredex.Orbitsdk.ResourceImage.IMAGE_ID ResImageCameraswitch {
				// Reads the RES_IMAGE_CAMERASWITCH constant from the enum class.
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Galredex.Orbitsdk.ResourceImage.IMAGE_ID>(_members.StaticFields.GetObjectValue ("RES_IMAGE_CAMERASWITCH.Lcom/galredex/orbitsdk/ResourceImage$IMAGE_ID;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/package/class[@name='ResourceImage$IMAGE_ID']/field[@name='RES_IMAGE_CLOSE']"
			[Register ("RES_IMAGE_CLOSE")]
			public static global::Com.Galredex.Orbitsdk.ResourceImage.IMAGE_ID ResImageClose {
				// Reads the RES_IMAGE_CLOSE constant from the enum class.
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Galredex.Orbitsdk.ResourceImage.IMAGE_ID>(_members.StaticFields.GetObjectValue ("RES_IMAGE_CLOSE.Lcom/galredex/orbitsdk/ResourceImage$IMAGE_ID;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/package/class[@name='ResourceImage$IMAGE_ID']/field[@name='RES_IMAGE_FLASH_OFF']"
			[Register ("RES_IMAGE_FLASH_OFF")]
			public static global::Com.Galredex.Orbitsdk.ResourceImage.IMAGE_ID ResImageFlashOff {
				// Reads the RES_IMAGE_FLASH_OFF constant.
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Galredex.Orbitsdk.ResourceImage.IMAGE_ID>(_members.StaticFields.GetObjectValue ("RES_IMAGE_FLASH_OFF.Lcom/galredex/orbitsdk/ResourceImage$IMAGE_ID;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/package/class[@name='ResourceImage$IMAGE_ID']/field[@name='RES_IMAGE_FLASH_ON']"
			[Register ("RES_IMAGE_FLASH_ON")]
			public static global::Com.Galredex.Orbitsdk.ResourceImage.IMAGE_ID ResImageFlashOn {
				// Reads the RES_IMAGE_FLASH_ON constant.
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Galredex.Orbitsdk.ResourceImage.IMAGE_ID>(_members.StaticFields.GetObjectValue ("RES_IMAGE_FLASH_ON.Lcom/galredex/orbitsdk/ResourceImage$IMAGE_ID;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/package/class[@name='ResourceImage$IMAGE_ID']/field[@name='RES_IMAGE_HELP']"
			[Register ("RES_IMAGE_HELP")]
			public static global::Com.Galredex.Orbitsdk.ResourceImage.IMAGE_ID ResImageHelp {
				// Reads the RES_IMAGE_HELP constant.
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Galredex.Orbitsdk.ResourceImage.IMAGE_ID>(_members.StaticFields.GetObjectValue ("RES_IMAGE_HELP.Lcom/galredex/orbitsdk/ResourceImage$IMAGE_ID;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/package/class[@name='ResourceImage$IMAGE_ID']/field[@name='RES_IMAGE_IMAGEGALLERY']"
			[Register ("RES_IMAGE_IMAGEGALLERY")]
			public static global::Com.Galredex.Orbitsdk.ResourceImage.IMAGE_ID ResImageImagegallery {
				// Reads the RES_IMAGE_IMAGEGALLERY constant.
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Galredex.Orbitsdk.ResourceImage.IMAGE_ID>(_members.StaticFields.GetObjectValue ("RES_IMAGE_IMAGEGALLERY.Lcom/galredex/orbitsdk/ResourceImage$IMAGE_ID;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/package/class[@name='ResourceImage$IMAGE_ID']/field[@name='RES_IMAGE_LOGO']"
			[Register ("RES_IMAGE_LOGO")]
			public static global::Com.Galredex.Orbitsdk.ResourceImage.IMAGE_ID ResImageLogo {
				// Reads the RES_IMAGE_LOGO constant.
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Galredex.Orbitsdk.ResourceImage.IMAGE_ID>(_members.StaticFields.GetObjectValue ("RES_IMAGE_LOGO.Lcom/galredex/orbitsdk/ResourceImage$IMAGE_ID;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/package/class[@name='ResourceImage$IMAGE_ID']/field[@name='RES_IMAGE_MANUALENTRY']"
			[Register ("RES_IMAGE_MANUALENTRY")]
			public static global::Com.Galredex.Orbitsdk.ResourceImage.IMAGE_ID ResImageManualentry {
				// Reads the RES_IMAGE_MANUALENTRY constant.
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Galredex.Orbitsdk.ResourceImage.IMAGE_ID>(_members.StaticFields.GetObjectValue ("RES_IMAGE_MANUALENTRY.Lcom/galredex/orbitsdk/ResourceImage$IMAGE_ID;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/package/class[@name='ResourceImage$IMAGE_ID']/field[@name='RES_IMAGE_PICTUREONLY_OFF']"
			[Register ("RES_IMAGE_PICTUREONLY_OFF")]
			public static global::Com.Galredex.Orbitsdk.ResourceImage.IMAGE_ID ResImagePictureonlyOff {
				// Reads the RES_IMAGE_PICTUREONLY_OFF constant.
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Galredex.Orbitsdk.ResourceImage.IMAGE_ID>(_members.StaticFields.GetObjectValue ("RES_IMAGE_PICTUREONLY_OFF.Lcom/galredex/orbitsdk/ResourceImage$IMAGE_ID;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/package/class[@name='ResourceImage$IMAGE_ID']/field[@name='RES_IMAGE_PICTUREONLY_ON']"
			[Register ("RES_IMAGE_PICTUREONLY_ON")]
			public static global::Com.Galredex.Orbitsdk.ResourceImage.IMAGE_ID ResImagePictureonlyOn {
				// Reads the RES_IMAGE_PICTUREONLY_ON constant.
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Galredex.Orbitsdk.ResourceImage.IMAGE_ID>(_members.StaticFields.GetObjectValue ("RES_IMAGE_PICTUREONLY_ON.Lcom/galredex/orbitsdk/ResourceImage$IMAGE_ID;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/package/class[@name='ResourceImage$IMAGE_ID']/field[@name='RES_IMAGE_RETRY']"
			[Register ("RES_IMAGE_RETRY")]
			public static global::Com.Galredex.Orbitsdk.ResourceImage.IMAGE_ID ResImageRetry {
				// Reads the RES_IMAGE_RETRY constant.
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Galredex.Orbitsdk.ResourceImage.IMAGE_ID>(_members.StaticFields.GetObjectValue ("RES_IMAGE_RETRY.Lcom/galredex/orbitsdk/ResourceImage$IMAGE_ID;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/package/class[@name='ResourceImage$IMAGE_ID']/field[@name='RES_IMAGE_SETTINGS']"
			[Register ("RES_IMAGE_SETTINGS")]
			public static global::Com.Galredex.Orbitsdk.ResourceImage.IMAGE_ID ResImageSettings {
				// Reads the RES_IMAGE_SETTINGS constant.
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Galredex.Orbitsdk.ResourceImage.IMAGE_ID>(_members.StaticFields.GetObjectValue ("RES_IMAGE_SETTINGS.Lcom/galredex/orbitsdk/ResourceImage$IMAGE_ID;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/package/class[@name='ResourceImage$IMAGE_ID']/field[@name='RES_IMAGE_SHOOT']"
			[Register ("RES_IMAGE_SHOOT")]
			public static global::Com.Galredex.Orbitsdk.ResourceImage.IMAGE_ID ResImageShoot {
				// Reads the RES_IMAGE_SHOOT constant.
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Galredex.Orbitsdk.ResourceImage.IMAGE_ID>(_members.StaticFields.GetObjectValue ("RES_IMAGE_SHOOT.Lcom/galredex/orbitsdk/ResourceImage$IMAGE_ID;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/package/class[@name='ResourceImage$IMAGE_ID']/field[@name='RES_LIGHT_ICON1']"
			[Register ("RES_LIGHT_ICON1")]
			public static global::Com.Galredex.Orbitsdk.ResourceImage.IMAGE_ID ResLightIcon1 {
				// RES_LIGHT_ICON1 through RES_LIGHT_ICON9 follow the same pattern, each naming its
				// own Java field. The field name in the key must match the Java constant exactly,
				// or the lookup fails when the property is first read.
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Galredex.Orbitsdk.ResourceImage.IMAGE_ID>(_members.StaticFields.GetObjectValue ("RES_LIGHT_ICON1.Lcom/galredex/orbitsdk/ResourceImage$IMAGE_ID;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/package/class[@name='ResourceImage$IMAGE_ID']/field[@name='RES_LIGHT_ICON2']"
			[Register ("RES_LIGHT_ICON2")]
			public static global::Com.Galredex.Orbitsdk.ResourceImage.IMAGE_ID ResLightIcon2 {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Galredex.Orbitsdk.ResourceImage.IMAGE_ID>(_members.StaticFields.GetObjectValue ("RES_LIGHT_ICON2.Lcom/galredex/orbitsdk/ResourceImage$IMAGE_ID;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/package/class[@name='ResourceImage$IMAGE_ID']/field[@name='RES_LIGHT_ICON3']"
			[Register ("RES_LIGHT_ICON3")]
			public static global::Com.Galredex.Orbitsdk.ResourceImage.IMAGE_ID ResLightIcon3 {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Galredex.Orbitsdk.ResourceImage.IMAGE_ID>(_members.StaticFields.GetObjectValue ("RES_LIGHT_ICON3.Lcom/galredex/orbitsdk/ResourceImage$IMAGE_ID;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/package/class[@name='ResourceImage$IMAGE_ID']/field[@name='RES_LIGHT_ICON4']"
			[Register ("RES_LIGHT_ICON4")]
			public static global::Com.Galredex.Orbitsdk.ResourceImage.IMAGE_ID ResLightIcon4 {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Galredex.Orbitsdk.ResourceImage.IMAGE_ID>(_members.StaticFields.GetObjectValue ("RES_LIGHT_ICON4.Lcom/galredex/orbitsdk/ResourceImage$IMAGE_ID;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/package/class[@name='ResourceImage$IMAGE_ID']/field[@name='RES_LIGHT_ICON5']"
			[Register ("RES_LIGHT_ICON5")]
			public static global::Com.Galredex.Orbitsdk.ResourceImage.IMAGE_ID ResLightIcon5 {
				// Reads the RES_LIGHT_ICON5 constant.
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Galredex.Orbitsdk.ResourceImage.IMAGE_ID>(_members.StaticFields.GetObjectValue ("RES_LIGHT_ICON5.Lcom/galredex/orbitsdk/ResourceImage$IMAGE_ID;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/package/class[@name='ResourceImage$IMAGE_ID']/field[@name='RES_LIGHT_ICON6']"
			[Register ("RES_LIGHT_ICON6")]
			public static global::Com.Galredex.Orbitsdk.ResourceImage.IMAGE_ID ResLightIcon6 {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Galredex.Orbitsdk.ResourceImage.IMAGE_ID>(_members.StaticFields.GetObjectValue ("RES_LIGHT_ICON6.Lcom/galredex/orbitsdk/ResourceImage$IMAGE_ID;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/package/class[@name='ResourceImage$IMAGE_ID']/field[@name='RES_LIGHT_ICON7']"
			[Register ("RES_LIGHT_ICON7")]
			public static global::Com.Galredex.Orbitsdk.ResourceImage.IMAGE_ID ResLightIcon7 {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Galredex.Orbitsdk.ResourceImage.IMAGE_ID>(_members.StaticFields.GetObjectValue ("RES_LIGHT_ICON7.Lcom/galredex/orbitsdk/ResourceImage$IMAGE_ID;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/package/class[@name='ResourceImage$IMAGE_ID']/field[@name='RES_LIGHT_ICON8']"
			[Register ("RES_LIGHT_ICON8")]
			public static global::Com.Galredex.Orbitsdk.ResourceImage.IMAGE_ID ResLightIcon8 {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Galredex.Orbitsdk.ResourceImage.IMAGE_ID>(_members.StaticFields.GetObjectValue ("RES_LIGHT_ICON8.Lcom/galredex/orbitsdk/ResourceImage$IMAGE_ID;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/package/class[@name='ResourceImage$IMAGE_ID']/field[@name='RES_LIGHT_ICON9']"
			[Register ("RES_LIGHT_ICON9")]
			public static global::Com.Galredex.Orbitsdk.ResourceImage.IMAGE_ID ResLightIcon9 {
				// Reads the RES_LIGHT_ICON9 constant, the last of the light icon series.
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Galredex.Orbitsdk.ResourceImage.IMAGE_ID>(_members.StaticFields.GetObjectValue ("RES_LIGHT_ICON9.Lcom/galredex/orbitsdk/ResourceImage$IMAGE_ID;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/package/class[@name='ResourceImage$IMAGE_ID']/field[@name='RES_SEEK_NORMAL']"
			[Register ("RES_SEEK_NORMAL")]
			public static global::Com.Galredex.Orbitsdk.ResourceImage.IMAGE_ID ResSeekNormal {
				// Reads the RES_SEEK_NORMAL constant.
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Galredex.Orbitsdk.ResourceImage.IMAGE_ID>(_members.StaticFields.GetObjectValue ("RES_SEEK_NORMAL.Lcom/galredex/orbitsdk/ResourceImage$IMAGE_ID;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/package/class[@name='ResourceImage$IMAGE_ID']/field[@name='RES_SEEK_PRESSED']"
			[Register ("RES_SEEK_PRESSED")]
			public static global::Com.Galredex.Orbitsdk.ResourceImage.IMAGE_ID ResSeekPressed {
				// Reads the RES_SEEK_PRESSED constant.
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Galredex.Orbitsdk.ResourceImage.IMAGE_ID>(_members.StaticFields.GetObjectValue ("RES_SEEK_PRESSED.Lcom/galredex/orbitsdk/ResourceImage$IMAGE_ID;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Returns the JNI class handle of the enum class, hiding the inherited class_ref in
			/// the same way as the outer class.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Points the Java.Lang.Enum base at the enum's own member table, not the outer
			/// class's.
			/// </summary>
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Gives the enum's Java class as the threshold class. Because the class is sealed, the
			/// runtime type is always IMAGE_ID itself.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Internal and the only constructor, so managed code outside this assembly cannot
			/// create new enum values. Instances come only from wrapping existing Java constants.
			/// </summary>
			internal IMAGE_ID (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			// Metadata.xml XPath method reference: path="/package/class[@name='ResourceImage$IMAGE_ID']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("valueOf", "(Ljava/lang/String;)Lcom/galredex/orbitsdk/ResourceImage$IMAGE_ID;", "")]
			public static unsafe global::Com.Galredex.Orbitsdk.ResourceImage.IMAGE_ID ValueOf (string? p0)
			{
				// The name string becomes a Java local reference that lives until the finally
				// block below deletes it.
				IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					const string __id = "valueOf.(Ljava/lang/String;)Lcom/galredex/orbitsdk/ResourceImage$IMAGE_ID;";
					// A name that matches no constant makes the Java valueOf throw, which surfaces
					// here as a managed exception. The finally block still frees the string
					// reference in that case.
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Galredex.Orbitsdk.ResourceImage.IMAGE_ID> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				}
			}

			// Metadata.xml XPath method reference: path="/package/class[@name='ResourceImage$IMAGE_ID']/method[@name='values' and count(parameter)=0]"
			[Register ("values", "()[Lcom/galredex/orbitsdk/ResourceImage$IMAGE_ID;", "")]
			public static unsafe global::Com.Galredex.Orbitsdk.ResourceImage.IMAGE_ID[]? Values ()
			{
				// The "[L...;" return type in the signature marks a Java array of the enum type.
				const string __id = "values.()[Lcom/galredex/orbitsdk/ResourceImage$IMAGE_ID;";
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// Converts the returned Java array into a managed IMAGE_ID array, with each
				// element wrapped as an IMAGE_ID. The cast is nullable, so a null Java array comes
				// back as null.
				return (global::Com.Galredex.Orbitsdk.ResourceImage.IMAGE_ID[]?) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Galredex.Orbitsdk.ResourceImage.IMAGE_ID));
			}

			/// <summary>
			/// Created once during static initialization and keyed by the enum's JNI class name.
			/// Every field and method lookup in IMAGE_ID goes through this table.
			/// </summary>
			internal static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/galredex/orbitsdk/ResourceImage$IMAGE_ID", typeof (IMAGE_ID));
		}

		/// <summary>
		/// The shared member table for ResourceImage, keyed by its JNI class name and created once.
		/// Every static field, static method and constructor call in the outer class resolves
		/// through it, so the name must match the Java class exactly.
		/// </summary>
		internal static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/galredex/orbitsdk/ResourceImage", typeof (ResourceImage));
	}
}
