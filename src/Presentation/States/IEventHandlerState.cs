/*
 * Contract for a state started by an inbound event. The implementation must complete the given
 * completion source, because the asynchronous handler blocks on it.
 */
using System.Threading.Tasks;
using pribeRel.Business.Contract.Model;
using pribeRel.Presentation.Contract.States;

namespace pribeRel.Presentation.States
{
    public interface IEventHandlerState<T> where T : class, IBusinessApiResponseModel
    {
        Task<StepInfo> BeginStateAsync(StepInfo currentStep,
            TaskCompletionSource<T> completionHandler, T associateEvent);
    }
}
