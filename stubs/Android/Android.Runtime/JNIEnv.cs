// Stand-in for Android.Runtime.JNIEnv (Mono.Android): the few JNI helpers the Orbit binding code (009/010) calls, working on
// the in-memory handle table instead of a Java VM.
using System;

namespace Android.Runtime
{
    public static class JNIEnv
    {
        public static IntPtr NewString(string text) => HandleTable.NewLocal(text);

        public static string GetString(IntPtr value, JniHandleOwnership transfer)
        {
            var target = HandleTable.Resolve(value, transfer);
            return target switch
            {
                null => null,
                string s => s,
                _ => target.ToString(),
            };
        }

        public static IntPtr ToLocalJniHandle(IJavaObject value) => HandleTable.NewLocal(value);

        public static void DeleteLocalRef(IntPtr handle) => HandleTable.DeleteLocal(handle);

        public static Array GetArray(IntPtr arrayPtr, JniHandleOwnership transfer, Type elementType)
        {
            var target = HandleTable.Resolve(arrayPtr, transfer) as Array;
            // An array that already has the asked element type comes back itself; JNIEnv always
            // builds a new managed array.
            if (target == null || elementType == null || target.GetType().GetElementType() == elementType)
                return target;
            var copy = Array.CreateInstance(elementType, target.Length);
            Array.Copy(target, copy, target.Length);
            return copy;
        }
    }

    /// <summary>Stand-in: JNI callbacks are never called from Java here, so the delegate is handed back as it is.</summary>
    public static class JNINativeWrapper
    {
        public static Delegate CreateDelegate(Delegate dlg) => dlg ?? throw new ArgumentNullException(nameof(dlg));
    }
}
