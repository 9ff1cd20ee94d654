// Stand-in for Java.Lang.Enum (Mono.Android): the base of bound Java enum classes (e.g. the Orbit SDK's ResourceImage.IMAGE_ID).
using System;
using Android.Runtime;

namespace Java.Lang
{
    public abstract class Enum : Object
    {
        protected Enum() { }

        protected Enum(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual string Name() => ToString();

        public virtual int Ordinal() => 0;
    }
}
