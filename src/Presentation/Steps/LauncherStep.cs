/*
 * Launcher step that adds nothing to BaseStep: it pairs a LauncherState with a
 * LauncherStepViewModel that the caller has already built.
 */
using pribeRel.Business.Contract.Common;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Steps;
using pribeRel.Presentation.Contract.Steps.Loading;
using pribeRel.Presentation.States;

namespace pribeRel.Presentation.Steps
{
    public class LauncherStep : BaseStep<LauncherState, LauncherStepViewModel>, ILauncherStep
    {
        public LauncherStep(LauncherState state, LauncherStepViewModel viewModel) : base(state)
        {
            StepViewModel = viewModel;
        }
    }
}
