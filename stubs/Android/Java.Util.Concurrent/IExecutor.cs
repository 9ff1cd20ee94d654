// Stand-in for Java.Util.Concurrent.IExecutor (Mono.Android): something that runs a Runnable, e.g. the main thread's executor.
namespace Java.Util.Concurrent
{
    public interface IExecutor : Android.Runtime.IJavaObject
    {
        void Execute(Java.Lang.IRunnable command);
    }
}
