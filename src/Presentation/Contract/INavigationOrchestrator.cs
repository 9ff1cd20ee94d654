/*
 * Performs a transition, then calls back with the transition and an exception; it also exposes an
 * observable background flag.
 */
using System;
using pribeRel.Presentation.Contract.Transition;

namespace pribeRel.Presentation.Contract
{
    public interface INavigationOrchestrator
    {
        ObservableProperty<bool> AppInBackground { get; }
        void NavigateTo(TransitionIntent transition, Action<TransitionIntent, Exception> onCompletion);
    }
}
