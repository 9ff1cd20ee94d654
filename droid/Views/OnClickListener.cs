/*
 * Adapts an Action to Android's click listener interface; each click on the view runs the action.
 */
using System;
using Android.Runtime;
using Android.Views;

namespace pribeRel.Droid.Views
{
    public class OnClickListener : Java.Lang.Object, View.IOnClickListener
    {
        private Action _action;

        public OnClickListener(Action action)
        {
            _action = action;
        }

        public void OnClick(View v)
        {
            _action();
        }
    }
}
