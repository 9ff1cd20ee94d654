/*
 * Runs the screens of a name-change linking process, from the first document list to cancellation,
 * saving for later or returning to the dashboard. Each public handler hands an async lambda to the
 * navigation mediator; the lambda shows or resolves a step and returns a TransitionIntent naming
 * the step left and the step entered. The initial step comes from fetching the linking process,
 * running the rules engine over its links to choose documents, and wrapping names and links in a
 * NameChangeContext. Document submissions reuse that context's links, and every lambda routes
 * exceptions through OnExceptionAsync so that a step is still produced.
 */
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Business.Contract.Common.Rules;
using pribeRel.Business.Contract.Component;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Inputs;
using pribeRel.Presentation.Contract.States;
using pribeRel.Presentation.Contract.Steps.Dashboard.Document;
using pribeRel.Presentation.Contract.Steps.Linking;
using pribeRel.Presentation.Contract.Steps.Linking.Document;
using pribeRel.Presentation.Contract.Steps.Linking.DocumentItem;
using pribeRel.Presentation.Contract.Transition;
using pribeRel.Presentation.Steps.DocumentIdentitySuccess;
using pribeRel.Presentation.Steps.Linking;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace pribeRel.Presentation.States.Linking
{
    /// <summary>
    /// State for the linking flow. BaseState supplies the step display, business-error transitions,
    /// finalisation back to the main process and exception handling used by every handler below.
    /// </summary>
    public class LinkingState : BaseState
    {
        private readonly IRulesEngine _rulesEngine;
        private readonly IProcessInformation _processInformation;
        /// <summary>
        /// Built once per state from the application capabilities and used only by GetDocuments to
        /// turn rule-engine states into documents.
        /// </summary>
        private readonly LinkingDocumentBuilder _documentBuilder;
        protected ILinkingProcessComponent LinkingProcessComponent { get; }
        protected ILinkingDocumentComponent LinkingDocumentComponent { get; }

        public LinkingState(IStateContext stateContext, IRulesEngine rulesEngine, IProcessInformation processInformation,
            ILinkingProcessComponent linkingProcessComponent,
            ILinkingDocumentComponent linkingDocumentComponent,
            ILocalCredentialComponent localCredentialComponent,
            IDeviceRegistrationComponent deviceRegistrationComponent,
            ILogShipperComponent logShipperComponent)
            : base(stateContext, localCredentialComponent, deviceRegistrationComponent, logShipperComponent)
        {
            _rulesEngine = rulesEngine;
            _processInformation = processInformation;
            // StateContext is already usable here because the base constructor has run before this
            // body.
            _documentBuilder = new LinkingDocumentBuilder(StateContext.Application.Capabilities);

            LinkingProcessComponent = linkingProcessComponent;
            LinkingDocumentComponent = linkingDocumentComponent;
        }

        public void OnCancel()
        {
            // Only shows the cancel step and does not end the process. The actual cancellation
            // happens in CancelProcess.
            StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                try
                {
                    // The from step is read before ShowStep so the intent records the screen being
                    // left, not the one just shown.
                    IStep fromStep = GetCurrentStep();

                    StepInfo toStep = ShowStep(new LinkingCancelStep(this, StateContext.NavigationMediator));

                    return new TransitionIntent(fromStep, toStep.Step, toStep.Command);
                }
                catch (Exception ex)
                {
                    // The try block's fromStep is out of scope in the catch, so the current step
                    // is read again before the exception step is resolved.
                    IStep fromStep = GetCurrentStep();

                    StepInfo toStep = await OnExceptionAsync(ex);

                    return new TransitionIntent(fromStep, toStep);
                }
            });
        }

        public void OnSaveForLater()
        {
            StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                try
                {
                    IStep fromStep = GetCurrentStep();

                    StepInfo toStep = ShowStep(new LinkingSaveForLaterStep(this, StateContext.NavigationMediator));

                    return new TransitionIntent(fromStep, toStep.Step, toStep.Command);
                }
                catch (Exception ex)
                {
                    IStep fromStep = GetCurrentStep();

                    StepInfo toStep = await OnExceptionAsync(ex);

                    return new TransitionIntent(fromStep, toStep);
                }
            });
        }

        /// <summary>
        /// Opens the manual entry form for a marriage certificate. The same NameChangeContext is
        /// passed on so the later submission can reach the process links.
        /// </summary>
        public void OnMarriageCertificate(NameChangeContext nameChangeContext)
        {
            StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                try
                {
                    IStep fromStep = GetCurrentStep();

                    StepInfo toStep = ShowStep(new MarriageCertificateDocumentManualEditActionableStep(this, StateContext.NavigationMediator, nameChangeContext));

                    return new TransitionIntent(fromStep, toStep.Step, toStep.Command);
                }
                catch (Exception ex)
                {
                    IStep fromStep = GetCurrentStep();

                    StepInfo toStep = await OnExceptionAsync(ex);

                    return new TransitionIntent(fromStep, toStep);
                }
            });
        }

        /// <summary>
        /// Same pattern as OnMarriageCertificate, but opens the change-of-name certificate form.
        /// </summary>
        public void OnNameChangeCertificate(NameChangeContext nameChangeContext)
        {
            StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                try
                {
                    IStep fromStep = GetCurrentStep();

                    StepInfo toStep = ShowStep(new ChangeOfNameCertificateDocumentManualEditActionableStep(this, StateContext.NavigationMediator, nameChangeContext));

                    return new TransitionIntent(fromStep, toStep.Step, toStep.Command);
                }
                catch (Exception ex)
                {
                    IStep fromStep = GetCurrentStep();

                    StepInfo toStep = await OnExceptionAsync(ex);

                    return new TransitionIntent(fromStep, toStep);
                }
            });
        }

        /// <summary>
        /// Cancels on the back end first. On failure the business-error step is shown and the state
        /// stays active; on success FinaliseStateAsync hands control back to the main process.
        /// </summary>
        public void CancelProcess()
        {
            StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                try
                {
                    var result = await LinkingProcessComponent.CancelLinkingProcess();

                    IStep fromStep = GetCurrentStep();

                    if (result.HasError)
                    {
                        StepInfo cancelErrorStep = await TransitionOnBusinessErrorAsync(result.Error);

                        // Unlike the submit handlers, the error step is always shown here and is
                        // never compared with the current step.
                        ShowStep(cancelErrorStep.Step, cancelErrorStep.Command);

                        return new TransitionIntent(fromStep, cancelErrorStep);
                    }

                    StepInfo mainProcessStep = await FinaliseStateAsync();

                    return new TransitionIntent(fromStep, mainProcessStep);
                }
                catch (Exception ex)
                {
                    IStep fromStep = GetCurrentStep();

                    StepInfo toStep = await OnExceptionAsync(ex);

                    return new TransitionIntent(fromStep, toStep);
                }
            });
        }

        /// <summary>
        /// Copies the form values into a business model and creates the document against the links
        /// of the current linking process.
        /// </summary>
        public void SubmitChangeOfNameCertificateDocument(ChangeOfNameCertificateDocumentManualViewModel viewModel, NameChangeContext nameChangeContext)
        {
            StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                try
                {
                    var document = new Business.Contract.Model.NameChangeCertificateDocumentModel(viewModel.State.Value, viewModel.GivenName.Value, viewModel.FamilyName.Value, viewModel.PreviousGivenName.Value, viewModel.PreviousFamilyName.Value, viewModel.DateOfBirth.GetDateTime(), viewModel.RegistrationNumber.Value, viewModel.ConsentProvided.Value);

                    // The links from the context attach the new document to this linking process
                    // rather than to a standalone record.
                    var result = await LinkingDocumentComponent.CreateNameChangeCertificateDocumentAsync(document, nameChangeContext.Links);

                    IStep fromStep = GetCurrentStep();

                    if (result.HasError)
                    {
                        // data error - allow retry
                        viewModel.OnFailedSubmissionAttempt();

                        StepInfo errorToStep = await TransitionOnBusinessErrorAsync(result.Error);

                        // Returns null, meaning no transition, when there is no error step or the
                        // error step is the form itself; the user then stays on the form. A
                        // different error step is shown and becomes the target.
                        return errorToStep != null && fromStep != errorToStep.Step
                            ? new TransitionIntent(fromStep, ShowStep(errorToStep.Step, errorToStep.Command))
                            : null;
                    }

                    // The form step is passed to the success step as a constructor argument.
                    StepInfo toStep = ShowStep(new DocumentIdentitySuccessStep(this, StateContext.NavigationMediator, fromStep));

                    return new TransitionIntent(fromStep, toStep);
                }
                catch (Exception ex)
                {
                    // Here the exception step is resolved first and the current step is read
                    // afterwards, which is the reverse of the order in the other catch blocks.
                    StepInfo toStep = await OnExceptionAsync(ex);

                    return new TransitionIntent(GetCurrentStep(), toStep);
                }
            });
        }

        /// <summary>
        /// Same flow as the change-of-name submission, with an extra step that turns the chosen
        /// person into a number.
        /// </summary>
        public void SubmitMarriageCertificateDocument(MarriageCertificateDocumentViewModel viewModel, NameChangeContext nameChangeContext)
        {
            StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                try
                {
                    int nameSelector;
                    // The exact, case-sensitive label text selects the person: "First person
                    // listed" gives 1 and "Second person listed" gives 2. Any other value throws,
                    // and the catch below turns that into an exception step.
                    if (viewModel.NameSelector.Value == "First person listed")
                    {
                        nameSelector = 1;
                    }
                    else if (viewModel.NameSelector.Value == "Second person listed")
                    {
                        nameSelector = 2;
                    }
                    else
                    {
                        throw new ArgumentException("Unexpected value for marriage certificate person selected");
                    }

                    // Carries both people's names, the selected index and two dates, the
                    // registration date and the event date.
                    var document = new Business.Contract.Model.MarriageCertificateDocumentModel(viewModel.RegistrationState.Value, viewModel.GivenName.Value, viewModel.FamilyName.Value, viewModel.GivenName2.Value,
                        viewModel.FamilyName2.Value, nameSelector, viewModel.RegistrationNumber.Value, viewModel.RegistrationDate.GetDateTime(), viewModel.DateOfEvent.GetDateTime(), viewModel.ConsentProvided.Value);

                    var result = await LinkingDocumentComponent.CreateMarriageCertificateDocumentAsync(document, nameChangeContext.Links);

                    IStep fromStep = GetCurrentStep();

                    if (result.HasError)
                    {
                        // data error - allow retry
                        viewModel.OnFailedSubmissionAttempt();

                        StepInfo errorToStep = await TransitionOnBusinessErrorAsync(result.Error);

                        return errorToStep != null && fromStep != errorToStep.Step
                            ? new TransitionIntent(fromStep, ShowStep(errorToStep.Step, errorToStep.Command))
                            : null;
                    }

                    StepInfo toStep = ShowStep(new DocumentIdentitySuccessStep(this, StateContext.NavigationMediator, fromStep));

                    return new TransitionIntent(fromStep, toStep);
                }
                catch (Exception ex)
                {
                    StepInfo toStep = await OnExceptionAsync(ex);

                    return new TransitionIntent(GetCurrentStep(), toStep);
                }
            });
        }

        public void GoToDashboard()
        {
            // Leaves the linking flow without cancelling the process on the back end.
            StateContext.NavigationMediator.TryNavigationAction(async () =>
            {
                try
                {
                    // Cleared before finalising so that the process information no longer names a
                    // current resource when the main process takes over.
                    _processInformation.CurrentProcess.CurrentResource = string.Empty;

                    StepInfo linkingStep = GetCurrentStepInfo();

                    StepInfo mainProcessStep = await FinaliseStateAsync();

                    // The command comes from the linking step being left, not from the step
                    // returned by FinaliseStateAsync.
                    return new TransitionIntent(linkingStep.Step, mainProcessStep.Step, linkingStep.Command);
                }
                catch (Exception ex)
                {
                    IStep fromStep = GetCurrentStep();

                    StepInfo toStep = await OnExceptionAsync(ex);

                    return new TransitionIntent(fromStep, toStep);
                }
            });
        }

        /// <summary>
        /// Adds nothing to the base call; the default command for entering this state is
        /// Command.Back.
        /// </summary>
        public override Task<StepInfo> BeginStateAsync(StepInfo currentStep = null, Command command = Command.Back, IViewModel viewModel = null)
        {
            return base.BeginStateAsync(currentStep, command, viewModel);
        }

        /// <summary>
        /// The base class expects a synchronous step, so the async work runs on Task.Run and
        /// .Result blocks until it finishes. Because every path inside catches or returns a step,
        /// .Result yields a step rather than rethrowing the lambda's exceptions.
        /// </summary>
        protected override IStep CreateInitialStep(IViewModel viewModel)
        {
            return Task.Run(async () =>
            {
                try
                {
                    var result = await LinkingProcessComponent.GetLinkingProcessAsync();

                    if (result.HasError)
                    {
                        // When the process cannot be loaded, the business-error step becomes the
                        // initial step and no document list is built.
                        StepInfo docErrorToStep = await TransitionOnBusinessErrorAsync(result.Error);

                        return docErrorToStep.Step;
                    }

                    IEnumerable<IDocument> selectedDocuments = GetDocuments(result.Response.Links);

                    // Holds the current name, the proposed name and the links. Every later form
                    // and submission in this state receives this object.
                    var nameChangeContext = new NameChangeContext(result.Response.CurrentName, result.Response.ProposedName, result.Response.Links);

                    IStep linkingDocumentIntroStep = new LinkingDocumentIntroActionableStep(this, StateContext.NavigationMediator, selectedDocuments, nameChangeContext);

                    return linkingDocumentIntroStep;
                }
                catch (Exception ex)
                {
                    StepInfo introStep = await OnExceptionAsync(ex);

                    return introStep.Step;
                }
            }).Result;
        }

        /// <summary>
        /// Wraps the process information together with these links in a facade, lets the rules
        /// engine evaluate all business states against it, and maps those states to the documents
        /// offered to the user.
        /// </summary>
        protected IEnumerable<IDocument> GetDocuments(IEnumerable<Business.Contract.Common.Process.ResourceLink> linkingProcessLinks)
        {
            var processInformationFacade = new ProcessInformationFacade(_processInformation, linkingProcessLinks);
            IEnumerable<Business.Contract.BusinessState> states = _rulesEngine.AllStates(processInformationFacade);

            IEnumerable<IDocument> selectedDocuments = _documentBuilder.FromStates(states);

            return selectedDocuments;
        }
    }
}
