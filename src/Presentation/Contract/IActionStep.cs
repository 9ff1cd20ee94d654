/*
 * Step holding actions typed by ActionType; S must be a value type implementing IConvertible, as
 * the enums here do.
 */
using System;

namespace pribeRel.Presentation.Contract
{
    public interface IActionStep<S> : IStep where S : struct, IConvertible
    {
        IAction<ActionType, S>[] Actions { get; }
    }
}
