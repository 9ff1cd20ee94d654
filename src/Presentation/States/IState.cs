/*
 * Contract for each presentation state. Begin and finalise return the next StepInfo and default to
 * the Continue command; the contract also covers back navigation and whether going back is
 * possible.
 */
using System.Threading.Tasks;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.States;
using pribeRel.Presentation.Contract.Transition;

namespace pribeRel.Presentation.States
{
    public interface IState
    {
        Task<StepInfo> BeginStateAsync(StepInfo currentStep = null, Command command = Command.Continue, IViewModel viewModel = null);
        Task<StepInfo> FinaliseStateAsync(IViewModel viewModel = null, Command command = Command.Continue);
        void NavigateBack();
        bool CanGoBack();
    }
}
