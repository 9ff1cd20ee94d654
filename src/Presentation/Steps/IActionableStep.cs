/*
 * Step that exposes its owning state. The type parameter is covariant, so a step for a concrete
 * state can be used as a step for a base state.
 */
using pribeRel.Presentation.States;

namespace pribeRel.Presentation.Steps
{
    public interface IActionableStep<out TState> where TState : IState
    {
        TState State { get; }
    }
}
