// Stand-in for Java.Util.Concurrent.Atomic (Mono.Android): the app imports the namespace; AtomicBoolean is its one type here.
using System.Threading;

namespace Java.Util.Concurrent.Atomic
{
    public class AtomicBoolean : Java.Lang.Object
    {
        private int _value;

        public AtomicBoolean() { }

        public AtomicBoolean(bool initialValue)
        {
            _value = initialValue ? 1 : 0;
        }

        public bool Get() => Volatile.Read(ref _value) != 0;

        public void Set(bool newValue) => Volatile.Write(ref _value, newValue ? 1 : 0);

        public bool CompareAndSet(bool expect, bool update)
            => Interlocked.CompareExchange(ref _value, update ? 1 : 0, expect ? 1 : 0) == (expect ? 1 : 0);
    }
}
