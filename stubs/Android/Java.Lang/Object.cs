// Stand-in for Java.Lang.Object (Mono.Android): the base of every Android peer. There is no Java VM here: a "handle" is just a
// number in the in-memory handle table (Android.Runtime.HandleTable) that leads back to the managed object.
using System;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
    public class Object : IJavaObject, IJavaPeerable, IDisposable
    {
        private IntPtr _handle;

        /// <summary>Creates the peer and gives it a handle at once.</summary>
        public Object()
        {
            _handle = HandleTable.NewPeer(this);
        }

        /// <summary>The binding constructor: with IntPtr.Zero the derived constructor creates the instance and calls SetHandle.</summary>
        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
            if (handle != IntPtr.Zero)
                SetHandle(handle, transfer);
        }

        public IntPtr Handle => _handle;

        public bool IsDisposed { get; private set; }

        public virtual JniPeerMembers JniPeerMembers => JniPeerMembers.ForType(GetType());

        protected virtual IntPtr ThresholdClass => JniPeerMembers.JniPeerType.PeerReference.Handle;

        protected virtual Type ThresholdType => GetType();

        protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
        {
            if (_handle != IntPtr.Zero)
                HandleTable.Remove(_handle);
            if (transfer == JniHandleOwnership.TransferLocalRef)
            {
                // A local reference handed over: keep a peer handle of our own and let the local one go.
                HandleTable.DeleteLocal(value);
                _handle = HandleTable.NewPeer(this);
            }
            else
            {
                _handle = value == IntPtr.Zero ? HandleTable.NewPeer(this) : value;
                HandleTable.SetPeer(_handle, this);
            }
        }

        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class
        {
            var target = HandleTable.Resolve(handle, transfer);
            if (target is T result)
                return result;
            if (target is string text && typeof(T).IsAssignableFrom(typeof(Java.Lang.String)))
                return new Java.Lang.String(text) as T;
            return null;
        }

        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class
            => GetObject<T>(handle, transfer);

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (IsDisposed)
                return;
            IsDisposed = true;
            if (_handle != IntPtr.Zero)
                HandleTable.Remove(_handle);
            _handle = IntPtr.Zero;
        }

        public virtual string ToString(string format) => ToString();

        // Xamarin lets plain values stand where a Java.Lang.Object is expected (e.g. View.Tag = "text").
        public static implicit operator Object(string value) => value == null ? null : new Java.Lang.String(value);
        public static implicit operator Object(bool value) => new Java.Lang.Boolean(value);
        public static implicit operator Object(int value) => new Java.Lang.Integer(value);

        public static explicit operator string(Object value) => value?.ToString();
        public static explicit operator bool(Object value) => value is Java.Lang.Boolean b ? b.BooleanValue() : throw new InvalidCastException();
        public static explicit operator int(Object value) => value is Java.Lang.Integer i ? i.IntValue() : throw new InvalidCastException();
    }
}
