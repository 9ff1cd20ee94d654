using System.Threading.Tasks;
using EnsureThat;
using pribeRel.Business.Contract.Component;
using pribeRel.Business.Contract.Model;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.States;
using pribeRel.Presentation.Contract.Transition;

namespace pribeRel.Presentation.States
{
    /// <inheritdoc />
    /// <summary>
    /// An implementation of a given state that will trigger the end of that state in order to resume a previous suspended state needed to complete the originator state.
    /// </summary>
    public abstract class EventHandlerState<T> : BaseState, IEventHandlerState<T> where T : class, IBusinessApiResponseModel
    {
        /// <summary>
        /// Set by BeginStateAsync and read by FinaliseStateAsync, so the state must be begun before
        /// it is finalised.
        /// </summary>
        protected TaskCompletionSource<T> CompletionHandler;
        protected T AssociatedEvent;

        public EventHandlerState(IStateContext stateContext, ILocalCredentialComponent localCredentialComponent, IDeviceRegistrationComponent deviceRegistrationComponent, ILogShipperComponent logShipperComponent) : base(stateContext, localCredentialComponent, deviceRegistrationComponent, logShipperComponent)
        {
        }
        
        /// <summary>
        /// Signals the beginning of the verification process given a suspended state by capturing the caller, originating state.  
        /// </summary>
        /// <param name="currentStep">Information about the step triggering the state</param>
        /// <param name="completionHandler">The Task Completion in charge of wrapping the verification process until the completion is called.</param>
        /// <param name="associateEvent">The event handed back through the completion handler when the state finishes.</param>
        public Task<StepInfo> BeginStateAsync(StepInfo currentStep, TaskCompletionSource<T> completionHandler, T associateEvent)
        {
            // All arguments are checked before any field is assigned, so a rejected call leaves
            // the previous handler and event untouched.
            EnsureArg.IsNotNull(currentStep, nameof(currentStep));
            EnsureArg.IsNotNull(completionHandler, nameof(completionHandler));
            EnsureArg.IsNotNull(associateEvent, nameof(associateEvent));

            CompletionHandler = completionHandler;
            AssociatedEvent = associateEvent;

            // Puts the originating step on top of the history so that GoBack can return to it when
            // this state finishes.
            TransitionHistory.Push(currentStep);

            // The initial step is built without a view model.
            IStep initialStep = CreateInitialStep(null);
            return Task.FromResult(ShowStep(initialStep));
        }

        /// <summary>
        /// Terminates the state and resume the suspended state that originated.
        /// </summary>
        /// <param name="viewModel">Most up to date information about the process</param>
        /// <param name="command">Command id triggering this action</param>
        public override Task<StepInfo> FinaliseStateAsync(IViewModel viewModel = null, Command command = Command.Action)
        {
            // Completes the originator's wait with the stored event before navigating back.
            // TaskCompletionSource.SetResult throws if the task has already completed, so
            // finalising a second time fails before GoBack runs.
            CompletionHandler.SetResult(AssociatedEvent);
            return Task.FromResult(GoBack());
        }
    }
}
