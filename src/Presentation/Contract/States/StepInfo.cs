/*
 * Pairs a step with the command that goes with it; the one-argument constructor supplies
 * Command.Continue.
 */
using pribeRel.Presentation.Contract.Transition;

namespace pribeRel.Presentation.Contract.States
{
    public class StepInfo
    {
        public IStep Step { get; }
        public Command Command { get; }
      
        public StepInfo(IStep step) : this(step, Command.Continue)
        {
        }

        public StepInfo(IStep step, Command command)
        {
            Step = step;
            Command = command;
        }
    }
}
