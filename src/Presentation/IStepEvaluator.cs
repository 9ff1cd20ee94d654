/*
 * Contract that reports whether a given state counts as valid.
 */
using pribeRel.Presentation.States;

namespace pribeRel.Presentation
{
    public interface IStepEvaluator
    {
        bool IsValidState(IState state);
    }
}
