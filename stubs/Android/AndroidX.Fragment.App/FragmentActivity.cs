// Stand-in for AndroidX.Fragment.App.FragmentActivity (Xamarin.AndroidX.Fragment): an activity that can host fragments. The
// app uses no fragments, so it is an Activity and nothing more.
using System;
using Android.App;
using Android.Runtime;

namespace AndroidX.Fragment.App
{
    public class FragmentActivity : Activity
    {
        public FragmentActivity() { }

        protected FragmentActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}
