// Stand-in for Java.Interop.JniObjectReference and JniArgumentValue (Java.Interop): a handle, and one argument of a JNI call.
using System;

namespace Java.Interop
{
    public enum JniObjectReferenceType
    {
        Invalid = 0,
        Local = 1,
        Global = 2,
        WeakGlobal = 3,
    }

    public struct JniObjectReference
    {
        public JniObjectReference(IntPtr handle, JniObjectReferenceType type = JniObjectReferenceType.Local)
        {
            Handle = handle;
            Type = handle == IntPtr.Zero ? JniObjectReferenceType.Invalid : type;
        }

        public IntPtr Handle { get; }

        public JniObjectReferenceType Type { get; }

        public bool IsValid => Handle != IntPtr.Zero;
    }

    /// <summary>One argument of a JNI call, kept as raw bits (the type is unmanaged so that bindings can stackalloc it).</summary>
    public struct JniArgumentValue
    {
        private readonly long _bits;

        public JniArgumentValue(bool value) { _bits = value ? 1 : 0; }
        public JniArgumentValue(sbyte value) { _bits = value; }
        public JniArgumentValue(char value) { _bits = value; }
        public JniArgumentValue(short value) { _bits = value; }
        public JniArgumentValue(int value) { _bits = value; }
        public JniArgumentValue(long value) { _bits = value; }
        public JniArgumentValue(float value) { _bits = BitConverter.DoubleToInt64Bits(value); }
        public JniArgumentValue(double value) { _bits = BitConverter.DoubleToInt64Bits(value); }
        public JniArgumentValue(IntPtr value) { _bits = value.ToInt64(); }
        public JniArgumentValue(JniObjectReference value) { _bits = value.Handle.ToInt64(); }
    }
}
