// Stand-in for Java.Lang.IRunnable / Java.Lang.Runnable (Mono.Android): a piece of work handed to a Handler, an executor or a view.
using System;

namespace Java.Lang
{
    public interface IRunnable : Android.Runtime.IJavaObject
    {
        void Run();
    }

    public class Runnable : Object, IRunnable
    {
        private readonly Action _action;

        public Runnable() { }

        public Runnable(Action handler)
        {
            _action = handler ?? throw new ArgumentNullException(nameof(handler));
        }

        public virtual void Run() => _action?.Invoke();
    }
}
