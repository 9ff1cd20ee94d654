/*
 * Drives the continuation of a linking flow: the state opens on a LinkingContinuationStep, and
 * BeginLinking fetches the current linking process. A business error in the response goes to the
 * base state's error handling; otherwise the flow moves on to the document intro step. Each
 * outcome, exceptions included, is handed to the navigation mediator as a TransitionIntent that
 * starts from the step shown before the call.
 */
using System;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Business.Contract.Common.Rules;
using pribeRel.Business.Contract.Component;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Steps.Dashboard.Document;
using pribeRel.Presentation.Contract.Steps.Linking;
using pribeRel.Presentation.Contract.Transition;
using pribeRel.Presentation.Steps.Linking;

namespace pribeRel.Presentation.States.Linking
{
    public class LinkingContinuationState : LinkingState
    {
        public LinkingContinuationState(IStateContext stateContext, IRulesEngine rulesEngine, IProcessInformation processInformation, ILinkingProcessComponent linkingProcessComponent, ILinkingDocumentComponent linkingDocumentComponent, ILocalCredentialComponent localCredentialComponent, IDeviceRegistrationComponent deviceRegistrationComponent, ILogShipperComponent logShipperComponent) : base(stateContext, rulesEngine, processInformation, linkingProcessComponent, linkingDocumentComponent, localCredentialComponent,deviceRegistrationComponent,logShipperComponent)
        {

        }

        protected override IStep CreateInitialStep(IViewModel viewModel)
        {
            // The view model argument is ignored; the step receives this state and the shared
            // navigation mediator.
            return new LinkingContinuationStep(this, StateContext.NavigationMediator);
        }

        public void BeginLinking()
        {
            StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                try
                {
                    var observer = await LinkingProcessComponent.GetLinkingProcessAsync();
                
                    if (observer.HasError)
                    {
                        // The current step is read before the awaited error transition, so the
                        // intent starts from the step the user was on when the request failed.
                        var currentReturnStep = GetCurrentStep();
                        var currentStepInfo = await TransitionOnBusinessErrorAsync(observer.Error);
                        return new TransitionIntent(currentReturnStep, currentStepInfo);
                    }

                    // The document list and the NameChangeContext are both built from the same
                    // Links collection in the response, next to the current and proposed names.
                    var documents = GetDocuments(observer.Response.Links);
                    var nameChangeContext = new NameChangeContext(observer.Response.CurrentName, observer.Response.ProposedName, observer.Response.Links);

                    var introActionableStep = ShowStep(new LinkingDocumentIntroActionableStep(this, StateContext.NavigationMediator, documents, nameChangeContext));
                    return new TransitionIntent(GetCurrentStep(), introActionableStep);
                }
                catch (Exception e)
                {
                    var exceptionReturnStep = GetCurrentStep();
                    var exceptionStepInfo = await OnExceptionAsync(e);
                    return new TransitionIntent(exceptionReturnStep, exceptionStepInfo);
                }
            });
        }

    }
}
