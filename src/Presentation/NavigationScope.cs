/*
 * Tracks one navigation through a NavigationMediator and reports one outcome: completion with a
 * transition intent, completion of a plain action, or abandonment on dispose if neither Complete
 * overload ran first. It is meant for a using block, so leaving the block without calling Complete
 * abandons the navigation.
 */
using System;
using pribeRel.Presentation.Contract.Transition;
using EnsureThat;
using pribeRel.Business.Contract.Common;
using pribeRel.Business.Contract.Common.Process;

namespace pribeRel.Presentation
{
    public class NavigationScope : IDisposable
    {
        private readonly NavigationMediator _navigationMediator;
        private NavigationScopeState _navigationScopeState;
        private bool disposed;

        public NavigationScope(NavigationMediator mediator)
        {
            EnsureArg.IsNotNull(mediator);
            _navigationMediator = mediator;
            _navigationScopeState = NavigationScopeState.Started;
        }

        public void Complete(pribeRel.Presentation.Contract.Transition.TransitionIntent resultingStep)
        {
            // The state is set before the mediator is called, so a Dispose that runs during or
            // after the call sees Complete and does not also abandon the navigation.
            _navigationScopeState = NavigationScopeState.Complete;
            _navigationMediator.CompleteNavigation(this, resultingStep);
        }

        public void Complete()
        {
            _navigationScopeState = NavigationScopeState.Complete;
            _navigationMediator.CompleteAction(this);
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

            if (disposing && _navigationScopeState != NavigationScopeState.Complete)
            {
                _navigationMediator.AbandonNavigation(this);
            }

            disposed = true;
        }
    }
}
