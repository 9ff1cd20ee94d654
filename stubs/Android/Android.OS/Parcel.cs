// Stand-in for Android.OS.Parcel, IParcelable, IParcelableCreator and ParcelableWriteFlags (Mono.Android): how Java objects
// travel in an Intent. Nothing is flattened here: a parcelable travels as the object itself.
using System;
using Android.Runtime;

namespace Android.OS
{
    public sealed class Parcel : Java.Lang.Object
    {
        private Parcel() { }

        public static Parcel Obtain() => new Parcel();

        public void Recycle() { }
    }

    [Flags]
    public enum ParcelableWriteFlags
    {
        None = 0,
        ReturnValue = 1,
    }

    public interface IParcelable : IJavaObject
    {
        int DescribeContents();
        void WriteToParcel(Parcel dest, [GeneratedEnum] ParcelableWriteFlags flags);
    }

    public interface IParcelableCreator : IJavaObject
    {
        Java.Lang.Object CreateFromParcel(Parcel source);
        Java.Lang.Object[] NewArray(int size);
    }
}
