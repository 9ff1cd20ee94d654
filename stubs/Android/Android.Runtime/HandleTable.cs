// Stand-in for the JNI reference tables of Mono.Android: with no Java VM, a handle is a number in this in-memory table.
// Peer handles (Java.Lang.Object.Handle) point weakly at their managed object; local references (JNIEnv.NewString,
// ToLocalJniHandle, field reads) point strongly at a value until deleted or taken over with TransferLocalRef.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Android.Runtime
{
    internal static class HandleTable
    {
        private sealed class Entry
        {
            public object Strong;
            public WeakReference Weak;
            public bool Local;
            public object Target => Local ? Strong : Weak?.Target;
        }

        private static readonly Dictionary<IntPtr, Entry> Entries = new Dictionary<IntPtr, Entry>();
        private static long _next = 0x1000;
        private static int _sincePurge;

        private static IntPtr Next() => new IntPtr(Interlocked.Add(ref _next, 8));

        public static IntPtr NewPeer(object target)
        {
            var handle = Next();
            lock (Entries)
            {
                Entries[handle] = new Entry { Weak = new WeakReference(target) };
                if (++_sincePurge >= 10000)
                {
                    // Peers that were collected without Dispose leave their handle behind: drop those now and then.
                    _sincePurge = 0;
                    var dead = new List<IntPtr>();
                    foreach (var entry in Entries)
                        if (!entry.Value.Local && entry.Value.Weak?.IsAlive != true)
                            dead.Add(entry.Key);
                    foreach (var key in dead)
                        Entries.Remove(key);
                }
            }
            return handle;
        }

        public static void SetPeer(IntPtr handle, object target)
        {
            lock (Entries)
                Entries[handle] = new Entry { Weak = new WeakReference(target) };
        }

        /// <summary>A local reference to a value; IntPtr.Zero stands for null.</summary>
        public static IntPtr NewLocal(object target)
        {
            if (target == null)
                return IntPtr.Zero;
            var handle = Next();
            lock (Entries)
                Entries[handle] = new Entry { Strong = target, Local = true };
            return handle;
        }

        public static object Get(IntPtr handle)
        {
            if (handle == IntPtr.Zero)
                return null;
            lock (Entries)
                return Entries.TryGetValue(handle, out var entry) ? entry.Target : null;
        }

        /// <summary>Reads a handle; with TransferLocalRef a local reference is used up.</summary>
        public static object Resolve(IntPtr handle, JniHandleOwnership transfer)
        {
            var target = Get(handle);
            if (transfer == JniHandleOwnership.TransferLocalRef)
                DeleteLocal(handle);
            return target;
        }

        public static void DeleteLocal(IntPtr handle)
        {
            if (handle == IntPtr.Zero)
                return;
            lock (Entries)
            {
                if (Entries.TryGetValue(handle, out var entry) && entry.Local)
                    Entries.Remove(handle);
            }
        }

        public static void Remove(IntPtr handle)
        {
            lock (Entries)
                Entries.Remove(handle);
        }
    }
}
