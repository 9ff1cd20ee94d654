/*
 * Supplies the steps to show: the initial step, the next step from an optional current step and
 * view model, a version-upgrade step, and dead-end steps for a PresentationError. Only the
 * dead-end lookup is synchronous, and each optional argument defaults to null.
 */
using System.Threading.Tasks;
using pribeRel.Presentation.Contract.States;

namespace pribeRel.Presentation.Contract
{
        public interface IStepRepository
        {
                Task<StepInfo> GetInitialStepAsync();
                StepInfo GetDeadEndStep(PresentationError error);
                Task<StepInfo> GetRecoverableDeadEndStepAsync(PresentationError error, StepInfo previousStep = null);
                Task<StepInfo> GetNextStepAsync(StepInfo currentStep = null, IViewModel viewModel = null);
                Task<StepInfo> GetVersionUpgradeStepAsync(StepInfo parentStep = null);
        }
}
