/*
 * Serialises navigation. NavigateTo enqueues each intent with its callback and, unless the app is
 * backgrounded, starts the head of the queue through the derived Transition. _transitioning,
 * guarded by _lock, keeps a second Transition from starting until the current one calls back.
 * OnTransitionCompletion then dequeues the head only if it is the intent that completed, invokes
 * its callback with a null exception, and starts the next. Intents queued while backgrounded wait
 * until OnAppForegrounded drains the queue.
 */
using System;
using System.Collections.Concurrent;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Transition;

namespace pribeRel.Droid.Navigation
{
    public abstract class NavigationOrchestratorBase : Java.Lang.Object, INavigationOrchestrator
    {
        public ObservableProperty<bool> AppInBackground { get; } = new ObservableProperty<bool>(false);

        private readonly ConcurrentQueue<TransitionIntent> _queue = new ConcurrentQueue<TransitionIntent>();
        /// <summary>
        /// Callbacks are keyed by the intent instance; TryAdd keeps the first callback if the same
        /// instance is navigated again, and entries stay here after they run.
        /// </summary>
        private readonly ConcurrentDictionary<TransitionIntent, Action<TransitionIntent, Exception>> _completionDictionary = new ConcurrentDictionary<TransitionIntent, Action<TransitionIntent, Exception>>();

        private readonly object _lock = new object();
        private volatile bool _transitioning;

        protected abstract void Transition(TransitionIntent intent, System.Action onCompletion);

        public void NavigateTo(TransitionIntent transition, Action<TransitionIntent, Exception> onCompletion)
        {
            _queue.Enqueue(transition);
            _completionDictionary.TryAdd(transition, onCompletion);

            // Background Check
            if (AppInBackground.Value)
            {
                return;
            }

            ProcessTransitionQueue();
        }

        private void ProcessTransitionQueue()
        {
            lock (_lock)
            {
                if (_transitioning)
                {
                    return;
                }
            }

            // Peeked, not dequeued: the intent stays at the head so OnTransitionCompletion can
            // match the completing intent against it.
            if (!_queue.IsEmpty && _queue.TryPeek(out var peekModel))
            {
                ProcessTransition(peekModel);
            }
        }

        private void ProcessTransition(TransitionIntent intent)
        {
            lock (_lock)
            {
                _transitioning = true;
            }

            Transition(intent, () => OnTransitionCompletion(intent));
        }

        protected virtual void OnAppBackgrounded()
        {
            // On multiple calls this method doesn't do anything.
            AppInBackground.Value = true;
        }

        protected virtual void OnAppForegrounded()
        {
            AppInBackground.Value = false;

            ProcessTransitionQueue();
        }

        protected virtual void OnTransitionCompletion(TransitionIntent completedTransition)
        {
            lock (_lock)
            {
                _transitioning = false;

                // Check that this completion step is the same transition originally sent for navigation
                if (_queue.IsEmpty || !_queue.TryPeek(out var currentTransition) || completedTransition != currentTransition)
                    return;

                if (_queue.TryDequeue(out var transitionAttempt))
                {
                    if (_completionDictionary.TryGetValue(transitionAttempt, out var completionAction))
                    {
                        completionAction(transitionAttempt, null);
                    }
                }
            }

            // While backgrounded, the next intent waits; OnAppForegrounded restarts processing.
            if (!AppInBackground.Value)
            {
                ProcessTransitionQueue();
            }
        }
    }
}
