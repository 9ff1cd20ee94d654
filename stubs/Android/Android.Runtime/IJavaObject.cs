// Stand-in for Android.Runtime.IJavaObject and JniHandleOwnership (Mono.Android): what every Java peer exposes.
using System;

namespace Android.Runtime
{
    public interface IJavaObject : IDisposable
    {
        IntPtr Handle { get; }
    }

    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
        TransferLocalRef = 1,
        TransferGlobalRef = 2,
    }

    /// <summary>Xamarin's JavaCast: here every peer already is its managed type, so it is a checked cast.</summary>
    public static class Extensions
    {
        public static TResult JavaCast<TResult>(this IJavaObject instance) where TResult : class, IJavaObject
        {
            if (instance == null)
                return null;
            return instance as TResult
                   ?? throw new InvalidCastException($"Unable to convert instance of type '{instance.GetType().FullName}' to type '{typeof(TResult).FullName}'.");
        }
    }
}
