// Stand-in for AndroidX.Lifecycle (Xamarin.AndroidX.Lifecycle): ILifecycleObserver, ILifecycleOwner, Lifecycle with its
// Lifecycle.Event.On... attributes, and ProcessLifecycleOwner — the lifecycle of the whole app, which the app watches to
// learn that it went to the background or came back. ProcessLifecycleOwner follows the activities (ActivityThread): ON_START
// when the first activity starts, ON_RESUME when one resumes; ON_PAUSE / ON_STOP 700 ms after the last one paused / stopped
// (as AndroidX does, so that going from one screen to the next is not "background"), at once on StandInDevice.MoveToBackground.
// An observer hears an event through its methods marked [Lifecycle.Event.OnStart] etc. (called by reflection, like the
// annotation processor's generated adapter; [Java.Interop.Export] on them changes nothing), with no parameter or the owner.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.OS;

namespace AndroidX.Lifecycle
{
    public interface ILifecycleObserver
    {
    }

    public interface ILifecycleOwner
    {
        Lifecycle Lifecycle { get; }
    }

    public abstract class Lifecycle : Java.Lang.Object
    {
        public abstract State CurrentState { get; }

        public abstract void AddObserver(ILifecycleObserver observer);

        public abstract void RemoveObserver(ILifecycleObserver observer);

        public enum State
        {
            Destroyed,
            Initialized,
            Created,
            Started,
            Resumed,
        }

        /// <summary>The lifecycle events; the nested attributes mark an observer's method for one event.</summary>
        public sealed class Event
        {
            private Event() { }

            [AttributeUsage(AttributeTargets.Method)] public sealed class OnCreateAttribute : Attribute { }
            [AttributeUsage(AttributeTargets.Method)] public sealed class OnStartAttribute : Attribute { }
            [AttributeUsage(AttributeTargets.Method)] public sealed class OnResumeAttribute : Attribute { }
            [AttributeUsage(AttributeTargets.Method)] public sealed class OnPauseAttribute : Attribute { }
            [AttributeUsage(AttributeTargets.Method)] public sealed class OnStopAttribute : Attribute { }
            [AttributeUsage(AttributeTargets.Method)] public sealed class OnDestroyAttribute : Attribute { }
            [AttributeUsage(AttributeTargets.Method)] public sealed class OnAnyAttribute : Attribute { }
        }
    }

    /// <summary>A lifecycle that tells its observers as its state moves.</summary>
    internal sealed class LifecycleRegistry : Lifecycle
    {
        private readonly ILifecycleOwner _owner;
        private readonly List<ILifecycleObserver> _observers = new List<ILifecycleObserver>();
        private State _state = State.Initialized;

        public LifecycleRegistry(ILifecycleOwner owner)
        {
            _owner = owner;
        }

        public override State CurrentState => _state;

        public override void AddObserver(ILifecycleObserver observer)
        {
            if (observer == null)
                throw new ArgumentNullException(nameof(observer));
            lock (_observers)
            {
                if (_observers.Contains(observer))
                    return;
                _observers.Add(observer);
            }
            // A new observer is brought up to the current state.
            if (_state >= State.Created) Call(observer, typeof(Event.OnCreateAttribute));
            if (_state >= State.Started) Call(observer, typeof(Event.OnStartAttribute));
            if (_state >= State.Resumed) Call(observer, typeof(Event.OnResumeAttribute));
        }

        public override void RemoveObserver(ILifecycleObserver observer)
        {
            lock (_observers)
                _observers.Remove(observer);
        }

        public void MoveTo(State state)
        {
            while (_state < state)
            {
                _state++;
                Dispatch(_state switch
                {
                    State.Created => typeof(Event.OnCreateAttribute),
                    State.Started => typeof(Event.OnStartAttribute),
                    _ => typeof(Event.OnResumeAttribute),
                });
            }
            while (_state > state)
            {
                var leaving = _state;
                _state--;
                Dispatch(leaving switch
                {
                    State.Resumed => typeof(Event.OnPauseAttribute),
                    State.Started => typeof(Event.OnStopAttribute),
                    _ => typeof(Event.OnDestroyAttribute),
                });
            }
        }

        private void Dispatch(Type eventAttribute)
        {
            ILifecycleObserver[] observers;
            lock (_observers)
                observers = _observers.ToArray();
            foreach (var observer in observers)
                Call(observer, eventAttribute);
        }

        private void Call(ILifecycleObserver observer, Type eventAttribute)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            foreach (var method in observer.GetType().GetMethods(flags))
            {
                if (!method.IsDefined(eventAttribute, true) && !method.IsDefined(typeof(Event.OnAnyAttribute), true))
                    continue;
                var parameters = method.GetParameters();
                object[] arguments = parameters.Length == 0 ? new object[0]
                    : parameters.Length == 1 ? new object[] { _owner }
                    : null;
                if (arguments == null)
                    continue;
                try
                {
                    method.Invoke(observer, arguments);
                }
                catch (TargetInvocationException e) when (e.InnerException != null)
                {
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
        }
    }

    /// <summary>The lifecycle of the whole app (not of one activity).</summary>
    public sealed class ProcessLifecycleOwner : Java.Lang.Object, ILifecycleOwner
    {
        private const long Delay = 700;
        private static readonly ProcessLifecycleOwner Instance = new ProcessLifecycleOwner();
        private readonly LifecycleRegistry _registry;
        private bool _settlePending;
        private readonly object _settleToken = new object();
        private int _started;
        private int _resumed;

        private ProcessLifecycleOwner()
        {
            _registry = new LifecycleRegistry(this);
            ActivityThread.ProcessStartedChanged += started =>
            {
                _started = started ? 1 : 0;
                if (started)
                    _registry.MoveTo(Max(_registry.CurrentState, Lifecycle.State.Started));
                else
                    ScheduleSettle();
            };
            ActivityThread.ProcessResumedChanged += resumed =>
            {
                _resumed = resumed ? 1 : 0;
                if (resumed)
                    _registry.MoveTo(Lifecycle.State.Resumed);
                else
                    ScheduleSettle();
            };
        }

        public static ILifecycleOwner Get() => Instance;

        public Lifecycle Lifecycle => _registry;

        private static Lifecycle.State Max(Lifecycle.State a, Lifecycle.State b) => a > b ? a : b;

        internal static void OnApplicationCreated() => Instance._registry.MoveTo(Lifecycle.State.Created);

        /// <summary>Dispatches a pending ON_PAUSE / ON_STOP now (the home key needs no grace period).</summary>
        internal static void FlushPending()
        {
            if (!Instance._settlePending)
                return;
            Looper.MainLooper.RemoveCallbacks(Instance._settleToken);
            Instance.Settle();
        }

        private void ScheduleSettle()
        {
            if (_settlePending)
                return;
            _settlePending = true;
            Looper.MainLooper.Post(Settle, Delay, _settleToken, this);
        }

        private void Settle()
        {
            _settlePending = false;
            if (_resumed == 0 && _registry.CurrentState == Lifecycle.State.Resumed)
                _registry.MoveTo(Lifecycle.State.Started);
            if (_started == 0 && _registry.CurrentState == Lifecycle.State.Started)
                _registry.MoveTo(Lifecycle.State.Created);
        }
    }
}
