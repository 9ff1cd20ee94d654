/*
 * Declares the Android application class; both constructors pass straight to BaseApplication
 * without adding behavior.
 */
using System;

using Android.App;
using Android.Runtime;

namespace pribeRel.Droid
{
    [Application()]
    public class PribeRelApplication : BaseApplication
    {
        /// <summary>
        /// The runtime uses this form when wrapping an existing Java instance.
        /// </summary>
        public PribeRelApplication(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public PribeRelApplication() : base()
        {
        }
    }
}
