/*
 * Records a step change as its source step, target step and command.
 */
using pribeRel.Presentation.Contract.States;
namespace pribeRel.Presentation.Contract.Transition
{
    public class TransitionIntent
    {
        public readonly IStep FromStep;
        public readonly IStep ToStep;
        public readonly Command Command;
        /// <summary>
        /// Unpacks the target step and command from toStepInfo, which must be non-null.
        /// </summary>
        public TransitionIntent(IStep fromStep, StepInfo toStepInfo) : this(fromStep, toStepInfo.Step, toStepInfo.Command)
        {
        }

        public TransitionIntent(IStep fromStep, IStep toStep, Command command)
        {
            FromStep = fromStep;
            ToStep = toStep;
            Command = command;
        }
    }
}
