/*
 * Serialises navigation through a single scope: at most one NavigationScope is active, and
 * CanNavigate is false while it is held. Screen code calls TryNavigationAction or TryScreenAction,
 * which do nothing if a scope is already held. Transition requests from the event service are
 * instead queued with a priority and a precondition, and a background loop drains them. The loop,
 * woken by a ManualResetEvent, picks the best eligible transition, takes the scope and hands the
 * intent to the navigation orchestrator. The orchestrator calls back FinaliseNavigation, which
 * publishes TransitionCompleted and releases the scope.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using pribeRel.Business.Contract.Common.Session;
using pribeRel.Services.Date;
using EnsureThat;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.States;
using pribeRel.Presentation.Steps.Connection;
using EventKey = pribeRel.Services.Event.Contract.EventKey;
using pribeRel.Presentation.Contract.Transition;
using pribeRel.Services.Connectivity.Contract;
using pribeRel.Services.Event.Contract;

namespace pribeRel.Presentation
{
    public class NavigationMediator : INavigationMediator, IDisposable
    {
        /// <summary>
        /// Null means navigation is free. Completion and abandonment compare scopes by reference,
        /// so a stale scope cannot release a newer one.
        /// </summary>
        private NavigationScope _activeScope;
        private bool disposed;
        /// <summary>
        /// Shared by the subscription callbacks and the queue loop; every access is made under
        /// _processLock.
        /// </summary>
        private IList<QueuedTransition> _queuedTransitions;
        private INavigationOrchestrator _navigationOrchestrator;
        private readonly object _navigationLock = new object();
        /// <summary>
        /// A manual-reset event stays signalled until it is reset. The loop therefore keeps
        /// iterating while transitions remain, and it is reset only when none is eligible.
        /// </summary>
        private ManualResetEvent _queueSignal;
        private readonly object _processLock = new object();
        private IEventService _eventService;
        private readonly IConnectionMonitor _connectivityMonitor;
        private readonly IConnectivity _connectivity;
        private ISession _session;

        public NavigationMediator(
            IEventService eventService, 
            ISession session,
            INavigationOrchestrator navigationOrchestrator, 
            IConnectionMonitor connectivityMonitor,
            IConnectivity connectivity)
        {
            _queuedTransitions = new List<QueuedTransition>();
            CanNavigate = new ObservableProperty<bool>(true);
            _session = session;
            _navigationOrchestrator = navigationOrchestrator;
            _queueSignal = new ManualResetEvent(false);
            _tokenSource = new CancellationTokenSource();
            _connectivity = connectivity;

            _connectivityMonitor = connectivityMonitor;

            // The loop starts with the signal unset, so it waits until one of the subscriptions
            // below adds a transition.
            _processQueueTask = ProcessQueue(_tokenSource.Token);
            _eventService = eventService;
            eventService.Subscribe<TransitionIntent>(
                this,
                Services.Event.Contract.EventKey.TransitionRequested,
                intent =>
                {
                    lock (_processLock)
                    {
                        // a log-in request (from the step it came to) waits for a logged-in session; the session's
                        // expiry (DefaultStepRepository, from no step) goes while the session is expired
                        _queuedTransitions.Add(new QueuedTransition(intent, TransitionPriority.Security,
                            () => 
                                _session.AuthenticatedContext.AuthenticatedState is AuthenticationState.SessionAvailable
                                    or AuthenticationState.AuthenticatedPasswordOnly or AuthenticationState.AuthenticatedPasswordAndKeystore
                                || intent.FromStep == null && _session.AuthenticatedContext.AuthenticatedState == AuthenticationState.Expired));
                        _queueSignal.Set();
                    }
                });

            eventService.Subscribe<TransitionIntent>(
                this,
                EventKey.AccessTokenRefreshFailed,
                intent =>
                {
                    lock (_processLock)
                    {
                        // Eligible only while the session reports TokenExpired.
                        _queuedTransitions.Add(new QueuedTransition(intent, TransitionPriority.Authentication,
                            () => 
                                _session.AuthenticatedContext.AuthenticatedState == AuthenticationState.TokenExpired));
                        _queueSignal.Set();
                    }
                });

            eventService.Subscribe<NetworkState>(
                this,
                EventKey.NoInternetConnection,
                intent =>
                {
                    lock (_processLock)
                    {
                        // The NetworkState payload is ignored. A Replace step to the connection
                        // screen is queued, and it runs only while the monitor still reports
                        // NoInternet.
                        _queuedTransitions.Add(
                            new QueuedTransition(
                                new TransitionIntent(null,
                                    new StepInfo(new ConnectionActionableStep(_connectivity), Command.Replace)),
                                TransitionPriority.LostConnection,
                                () => _connectivityMonitor.CurrentState == NetworkState.NoInternet));
                        _queueSignal.Set();
                    }
                });
        }

        public ObservableProperty<bool> CanNavigate { get; }

        private async Task ProcessQueue(CancellationToken cancellationToken)
        {
            await Task.Run(() =>
            {
                // Reads the source rather than the token passed in; the loop notices cancellation
                // only after the signal wakes it.
                while (!_tokenSource.IsCancellationRequested)
                {
                    _queueSignal.WaitOne(); // signal that we have work to do.

                    lock (_processLock)
                    {
                        // Drops transitions whose precondition fails and those past their
                        // lifetime, where 0 means no expiry (every constructor call here gives 0).
                        // Groups are sorted by the priority's underlying integer, highest first,
                        // and each group keeps oldest-first order. For two eligible transitions
                        // with the same priority added at t=2 and t=5, the t=2 one is taken.
                        // Filtered-out transitions stay in the list for later passes.
                        var queuedTransitions =
                        _queuedTransitions
                            .Where(transition => transition.IsPreconditionMet())
                            .Where(transition => transition.MillisecondsToLive == 0
                                                 || (ServerDateTime.UtcNow - transition.DateAdded).TotalMilliseconds <
                                                 transition.MillisecondsToLive)
                            .OrderBy(transition => transition.DateAdded)
                            .GroupBy(transition => transition.Priority)
                            .OrderByDescending(transitionGroup => (int) transitionGroup.Key).ToList();

                        if (queuedTransitions.Any())
                        {
                            // If a screen action holds the scope, the scope is null, the
                            // transition stays queued, and because the signal is still set the
                            // loop comes round again at once.
                            using (var scope = BeginNavigation())
                            {
                                if (scope != null)
                                {
                                    var queuedTransition = queuedTransitions.First().First();
                                    // Removed before completion, so it runs only once even if the
                                    // navigation throws.
                                    _queuedTransitions.Remove(queuedTransition);
                                    scope.Complete(queuedTransition.Intent);
                                }
                            }
                        }
                        else
                        {
                            // A precondition that later becomes true does not wake the loop by
                            // itself; the next queued transition's Set does.
                            _queueSignal.Reset(); // all available transitions have blocking preconditions, but there was one.
                        }
                    }
                } // If cancellation is requested we exit.
            }, cancellationToken);
        }
        
        public void TryNavigationAction(Func<Task<TransitionIntent>> action)
        {
            using (var scope = BeginNavigation())
            {
                if (scope != null)
                {
                    // Blocks until the asynchronous action finishes. The scope is held throughout,
                    // so queued transitions cannot start meanwhile.
                    var resultingStep = action().Result;

                    scope.Complete(resultingStep);
                }
            }
        }

        public void TryScreenAction(Action action)
        {
            using (var scope = BeginNavigation())
            {
                if (scope != null)
                {
                    action();

                    // A null intent means no navigation: FinaliseNavigation publishes nothing and
                    // only releases the scope.
                    scope.Complete(null);
                }
            }
        }

        private NavigationScope BeginNavigation()
        {
            // Unlocked early exit; the check repeated under the lock is the one that decides.
            if (_activeScope != null)
            {
                return null;
            }

            lock (_navigationLock)
            {
                return _activeScope == null ? AcquireScope() : null;
            }
        }
        
        internal void AbandonNavigation(NavigationScope navigationScope)
        {
            EnsureArg.IsNotNull(navigationScope);

            // ensure that a different navigation has not begun.
            if (!ReferenceEquals(navigationScope, _activeScope))
            {
                return;
            }

            ReleaseScope();
        }

        internal void CompleteNavigation(NavigationScope navigationScope, TransitionIntent resultingStep)
        {
            EnsureArg.IsNotNull(navigationScope);

            // ensure that a different navigation has not begun.
            if (!ReferenceEquals(navigationScope, _activeScope))
            {
                return;
            }

            // The scope is released in FinaliseNavigation, reached directly for a null intent or
            // through the orchestrator's callback.
            SendNavigationForCompletion(resultingStep);
        }

        internal void CompleteAction(NavigationScope navigationScope)
        {
            EnsureArg.IsNotNull(navigationScope);

            // ensure that a different navigation has not begun.
            if (!ReferenceEquals(navigationScope, _activeScope))
            {
                return;
            }

            ReleaseScope();
        }

        private void SendNavigationForCompletion(TransitionIntent resultingStep)
        {
            try
            {
                if (resultingStep == null)
                {
                    FinaliseNavigation(resultingStep, null);
                }
                else
                {
                    _navigationOrchestrator.NavigateTo(resultingStep, FinaliseNavigation);
                        // this synchronous call releases the scope for us.
                }
            }
            catch (Exception e)
            {
                // A failure still publishes TransitionCompleted for a non-null intent and releases
                // the scope. The exception is neither rethrown nor logged here.
                FinaliseNavigation(resultingStep, e);
            }
        }

        private void FinaliseNavigation(TransitionIntent intent, Exception exception)
        {
            if (intent != null)
            {
                _eventService.Publish(EventKey.TransitionCompleted, intent);
            }

            ReleaseScope();
        }

        private NavigationScope AcquireScope()
        {
            // Cleared before the scope is set, so observers see navigation blocked while the scope
            // exists.
            CanNavigate.Value = false;

            _activeScope = new NavigationScope(this);

            return _activeScope;
        }

        private void ReleaseScope()
        {
            _activeScope = null;

            CanNavigate.Value = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                _tokenSource.Cancel();

                _queueSignal.Set(); // ensure we don't sit waiting for events, or the thread may never exit.

                _tokenSource.Dispose();
            }

            disposed = true;
        }

        private CancellationTokenSource _tokenSource;
        private readonly Task _processQueueTask;
    }

    /// <summary>
    /// Holds one queued request; DateAdded comes from the same ServerDateTime clock the loop uses
    /// for the lifetime check.
    /// </summary>
    internal class QueuedTransition
    {
        public TransitionIntent Intent { get; }
        public DateTime DateAdded { get; }
        public long MillisecondsToLive { get; }
        public TransitionPriority Priority { get; }

        public Func<bool> IsPreconditionMet { get; }

        /// <summary>
        /// With no precondition given, the transition is always eligible.
        /// </summary>
        public QueuedTransition(TransitionIntent intent, TransitionPriority priority)
            : this(intent, priority, () => true)
        {
        }

        public QueuedTransition(TransitionIntent intent, TransitionPriority priority,
            Func<bool> isPreconditionMet)
            : this(intent, priority, isPreconditionMet, 0)
        {
        }


        public QueuedTransition(TransitionIntent intent, TransitionPriority priority,
            Func<bool> isPreconditionMet, long millisecondsToLive)
        {
            EnsureArg.IsNotNull(intent);
            EnsureArg.IsNotNull(isPreconditionMet);
            Intent = intent;
            Priority = priority;
            IsPreconditionMet = isPreconditionMet;
            MillisecondsToLive = millisecondsToLive;
            DateAdded = ServerDateTime.UtcNow;
        }
    }
}
