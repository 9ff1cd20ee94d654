using JetBrains.Annotations;
using pribeRel.Presentation.Contract.Transition;
using System.Threading.Tasks;

namespace pribeRel.Presentation.Contract.States
{
    /// <summary>
    /// Defines a fragment of behaviour to execute when transitioning to a step.
    /// States define re-usable action which can dynamically execute when transitioning between steps.
    /// </summary>
    public interface IState
    {
        /// <summary>
        /// Begin executing the state
        /// </summary>
        /// <returns>The next step</returns>
        Task<StepInfo> BeginStateAsync([CanBeNull] StepInfo currentStep = null, Command command = Command.Next, [CanBeNull] IViewModel viewModel = null);

        /// <summary>
        /// Finish executing the state
        /// </summary>
        /// <returns>The next step</returns>
        Task<StepInfo> FinaliseStateAsync([CanBeNull] IViewModel viewModel = null, Command command = Command.Next);

        /// <summary>
        /// Steps back out of this state, the counterpart to advancing with Command.Next.
        /// </summary>
        void NavigateBack();

        /// <summary>
        /// Reports whether NavigateBack applies to this state.
        /// </summary>
        bool CanGoBack();
    }
}
