/*
 * Handles an inbound authentication request event: the user sees a step built from the event's
 * reference code and whether that code must be checked, then accepts or rejects it. Either answer
 * is sent back as an outbound event carrying the inbound event's CorrelationId, after which the
 * state finalises with Command.Reset. The state reads AssociatedEvent throughout, so the plain
 * BeginStateAsync overload refuses to run.
 */
using System;
using System.Threading.Tasks;
using pribeRel.Business.Contract.Component;
using pribeRel.Business.Contract.Model;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Inputs;
using pribeRel.Presentation.Contract.States;
using pribeRel.Presentation.Contract.Steps.AuthRequest;
using pribeRel.Presentation.Contract.Transition;
using pribeRel.Presentation.Steps;

namespace pribeRel.Presentation.States
{
    public class AuthRequestState : EventHandlerState<InboundEventModel>
    {
        /// <summary>
        /// Sends the accept or reject answer as an outbound event.
        /// </summary>
        private readonly IOutboundEventComponent _eventCreateComponent;

        public AuthRequestState(
            IStateContext stateContext,
            IOutboundEventComponent eventCreateComponent,
            ILocalCredentialComponent localCredentialComponent,
            IDeviceRegistrationComponent deviceRegistrationComponent,
            ILogShipperComponent logShipperComponent
        ) : base(
            stateContext,
            localCredentialComponent,
            deviceRegistrationComponent,
            logShipperComponent
        )
        {
            _eventCreateComponent = eventCreateComponent;
        }


        /// <summary>
        /// Always throws NotSupportedException: as its message says, this state must be begun with
        /// an Event object, since everything else reads AssociatedEvent.
        /// </summary>
        public override Task<StepInfo> BeginStateAsync(
            StepInfo currentStep,
            Command command,
            IViewModel viewModel
        )
        {
            throw new NotSupportedException(
                $"{nameof(AuthRequestState)}::{nameof(BeginStateAsync)} must be called with an Event object."
            );
        }

        /// <summary>
        /// The code defaults to null, so when validation is on and no code is passed the check
        /// fails unless the reference code is itself null.
        /// </summary>
        public void AuthRequestAccepted(
            string code = null
        )
        {
            // The check runs before TryNavigationAction; for example, with a reference code of
            // 4821 and an entered 4812 the step stays put, shows the error message and empties the
            // code field, and no event is sent.
            if (
                AssociatedEvent.AdditionalData.ValidateReferenceCode &&
                AssociatedEvent.AdditionalData.ReferenceCode != code) 
            {
                // The error is written into the current step's view model in place, replacing any
                // earlier messages, rather than through a transition.
                var currentStep = TransitionHistory.Peek().Step;
                currentStep.ViewModel.Messages.Clear();
                currentStep.ViewModel.Messages.Add(
                    new PageMessage()
                    {
                        Type = "ERROR",
                        Description = "Something is wrong with the code. Try again."
                    }
                );

                if (currentStep.ViewModel is AuthRequestViewModel viewModel)
                {
                    viewModel.CodeEntry.Value = "";
                }
                return;
            }

            StateContext.NavigationMediator.TryNavigationAction(
                async () =>
                {
                    try
                    {
                        var currentStep = GetCurrentStep();

                        var nextStepInfo = await RespondWithEvent(
                            OutboundEventType.AuthenticationAccepted
                        );

                        return new TransitionIntent(
                            currentStep,
                            nextStepInfo
                        );
                    }
                    catch (Exception exception)
                    {
                        var currentStep = GetCurrentStep();
                        
                        return new TransitionIntent(
                            currentStep,
                            await OnExceptionAsync(exception)
                        );
                    }
                }
            );
        }

        public void AuthRequestRejected()
        {
            StateContext.NavigationMediator.TryNavigationAction(
                async () =>
                {
                    try
                    {
                        var currentStep = GetCurrentStep();

                        var nextStepInfo = await RespondWithEvent(
                            OutboundEventType.AuthenticationRejected
                        );
                        return new TransitionIntent(currentStep, nextStepInfo);
                    }
                    catch (Exception exception)
                    {
                        var currentStep = GetCurrentStep();
                        return new TransitionIntent(currentStep, await OnExceptionAsync(exception));
                    }
                }
            );
        }

        protected override IStep CreateInitialStep(
            IViewModel viewModel
        )
        {
            var validateCode =
                AssociatedEvent.AdditionalData.ValidateReferenceCode;

            var referenceCode =
                AssociatedEvent.AdditionalData.ReferenceCode;

            return new AuthRequestStep(
                this,
                StateContext.NavigationMediator,
                referenceCode,
                validateCode
            );
        }

        /// <summary>
        /// Both answers pass through here: the outbound event links to the request by
        /// CorrelationId, and the state finalises only after the event has been created, so a
        /// failure while sending yields the OnExceptionAsync step instead.
        /// </summary>
        private async Task<StepInfo> RespondWithEvent(
            OutboundEventType eventType     
        )
        {
            try
            {
                var outboundEventModel = new OutboundEventModel(
                    AssociatedEvent.CorrelationId,
                    eventType
                );

                await _eventCreateComponent.CreateEventAsync(
                    outboundEventModel
                );

                return await FinaliseStateAsync(
                    null,
                    Command.Reset
                );
            }
            catch (Exception exception)
            {
                return await OnExceptionAsync(exception);
            }
        }
    }
}
