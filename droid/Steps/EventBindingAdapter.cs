/*
 * Lets a pair of subscribe and unsubscribe actions be held as an MvvmLight Binding, so event
 * handlers are detached alongside ordinary bindings.
 */
using GalaSoft.MvvmLight.Helpers;
using System;

namespace pribeRel.Droid.Steps
{
    public class EventBindingAdapter : Binding
    {
        private readonly Action _addHandler;
        private readonly Action _removeHandler;

        public EventBindingAdapter(Action add, Action remove)
        {
            _addHandler = add;
            _removeHandler = remove;
            // Subscription happens during construction, so creating the adapter is enough; Detach
            // runs the matching remove action.
            _addHandler?.Invoke();
        }

        public override void Detach()
        {
            _removeHandler?.Invoke();
        }

        public override event EventHandler ValueChanged;

        public override void ForceUpdateValueFromSourceToTarget()
        {

        }

        public override void ForceUpdateValueFromTargetToSource()
        {

        }
    }
}
