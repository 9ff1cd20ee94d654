/*
 * Runs the step-to-step navigation shared by all states. A stack of StepInfo entries records the
 * steps shown so far, and its top is the current step. A subclass supplies its first step through
 * CreateInitialStep, and BeginStateAsync resets the stack, optionally seeds it with the incoming
 * step and pushes that first step. Each user action runs inside a
 * NavigationMediator.TryNavigationAction callback that returns a TransitionIntent from the current
 * step to the next. Any exception raised there goes through OnExceptionAsync, which sorts it into
 * recoverable dead ends, reset-app errors, certificate pinning errors or a plain dead end.
 */
using pribeRel.Business.Contract;
using pribeRel.Business.Contract.Component;
using pribeRel.Business.Contract.Model;
using pribeRel.Core.Exceptions;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Steps;
using pribeRel.Presentation.Contract.States;
using pribeRel.Presentation.Contract.Transition;
using pribeRel.Presentation.Contract.Steps.DeadEnd;
using pribeRel.Presentation.Steps;
using pribeRel.Presentation.Steps.Alerts;
using pribeRel.Services.Crypto.Contract;
using pribeRel.Services.Storage.Contract;
using pribeRel.Presentation.Steps.OpenIdError;
using pribeRel.Presentation.Contract.Steps.Browse;
using System.Linq;
using System;
using AutoMapper;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace pribeRel.Presentation.States
{
	public abstract class BaseState : IState
	{
	    /// <summary>
	    /// Used only in the default branch of the exception switch, to ship exceptions that no
	    /// recoverable case matched.
	    /// </summary>
	    private readonly ILogShipperComponent _logShipperComponent;

	    /// <summary>
	    /// Called by BeginStateAsync after the history is cleared; an exception thrown here is not
	    /// caught there and reaches the caller of BeginStateAsync.
	    /// </summary>
	    protected abstract IStep CreateInitialStep(IViewModel viewModel);

		/// <summary>
		/// The top entry is the current step, and the bottom may be the step handed in from the
		/// previous state. Peek throws InvalidOperationException on an empty stack, so members that
		/// read the current step rely on BeginStateAsync having pushed at least one entry.
		/// </summary>
		protected Stack<StepInfo> TransitionHistory { get; }
		protected ILocalCredentialComponent LocalCredentialComponent { get; }
	    protected IDeviceRegistrationComponent DeviceRegistrationComponent { get; }
		protected IStateContext StateContext { get; }

        protected BaseState(IStateContext stateContext, ILocalCredentialComponent localCredentialComponent, IDeviceRegistrationComponent deviceRegistrationComponent, ILogShipperComponent logShipperComponent)
		{
		    TransitionHistory = new Stack<StepInfo>();
            LocalCredentialComponent = localCredentialComponent;
            _logShipperComponent = logShipperComponent;
            DeviceRegistrationComponent = deviceRegistrationComponent;
		    StateContext = stateContext;
		}

		/// <summary>
		/// Example: called with step A from another state, the stack becomes [A], then the initial
		/// step B gives [A, B], so CanGoBack is true and back returns to A. Called without a step,
		/// the stack is only [B].
		/// </summary>
		public virtual async Task<StepInfo> BeginStateAsync(StepInfo currentStep = null, Command command = Command.Continue, IViewModel viewModel = null)
		{
            TransitionHistory.Clear();
            if (currentStep != null)
            {
                TransitionHistory.Push(currentStep);
            }

		    var step = CreateInitialStep(viewModel);
		    var initalStep = ShowStep(step, command);
            
            // When the repository returns a version-upgrade step, that step is shown instead, but
            // only the initial step is in the history.
            return await StateContext.StepRepository.GetVersionUpgradeStepAsync(initalStep) ?? initalStep;
		}

		/// <summary>
		/// Asks the repository for the step after the current top of the history; a failure,
		/// including Peek on an empty stack, becomes an error step through OnExceptionAsync.
		/// </summary>
		public virtual async Task<StepInfo> FinaliseStateAsync(IViewModel viewModel = null, Command command = Command.Continue)
		{
			try
			{
				return await StateContext.StepRepository.GetNextStepAsync(TransitionHistory.Peek(), viewModel);
			}
			catch (Exception ex)
			{
				return await OnExceptionAsync(ex);
			}
		}

		/// <summary>
		/// The current step is read before finalising, so the intent starts at the step being left;
		/// the catch reads it again because the try may have failed before assigning it.
		/// </summary>
		public void CompleteState(IViewModel stepViewModel, Command command = Command.Continue)
		{
		    StateContext.NavigationMediator.TryNavigationAction(async () =>
		    {
		        IStep currentStep;
		        try
		        {
		            currentStep = GetCurrentStep();
		            var stepInfo = await FinaliseStateAsync(stepViewModel, command: command);
		            return new TransitionIntent(currentStep, stepInfo);
		        }
		        catch (Exception ex)
		        {
		            currentStep = GetCurrentStep();
		            var errorStepInfo = await OnExceptionAsync(ex);
		            return new TransitionIntent(currentStep, errorStepInfo);
		        }
		    });
        }

		public void CompleteState()
		{
			// The only overload that accepts the command argument alone is CompleteState(Command),
			// so this finalises without a view model.
			CompleteState(command: Command.Continue);
		}

		public void CompleteState(Command command)
		{
		    StateContext.NavigationMediator.TryNavigationAction(async () => {
		        IStep currentStep;
		        try
		        {
		            currentStep = GetCurrentStep();
		            var stepInfo = await FinaliseStateAsync(command: command);
					return new TransitionIntent(currentStep, stepInfo);
				}
		        catch (Exception ex)
		        {
		            currentStep = GetCurrentStep();
		            var errorStepInfo = await OnExceptionAsync(ex);
		            return new TransitionIntent(currentStep, errorStepInfo);
		        }
		    });
		}

		/// <summary>
		/// Example: with [A, B, C], C is popped and B is returned as the new top, leaving [A, B].
		/// B's view model is refreshed before it is shown again. With fewer than two entries this
		/// throws, and the callers' catch blocks turn that into an error step.
		/// </summary>
		protected StepInfo GoBack()
		{
			if(!CanGoBack())
			{
				throw new NotSupportedException("Cant go back.");
			}

			TransitionHistory.Pop();
			var transitionInfo = TransitionHistory.Peek();
            transitionInfo.Step.RefreshViewModel();
			return transitionInfo;
		}

        /// <summary>
        /// The old entry is read before GoBack pops it, because afterwards the top of the stack is
        /// already the previous step.
        /// </summary>
        public virtual void NavigateBack()
        {
		    StateContext.NavigationMediator.TryNavigationAction(async () => {
		        try
		        {
		            var oldTransitionInfo = GetCurrentStepInfo();
					var newTransistionInfo = GoBack();
		            return new TransitionIntent(oldTransitionInfo.Step, newTransistionInfo.Step, Command.Back);
		        }
		        catch (Exception ex)
		        {
		            var currentStep = GetCurrentStep();
		            var errorStepInfo = await OnExceptionAsync(ex);
		            return new TransitionIntent(currentStep, errorStepInfo);
		        }
		    });
        }

		public bool CanGoBack()
		{
			// One entry is the current step itself, so at least two are needed before there is a
			// step to return to.
			return TransitionHistory.Count() > 1;
		}

        /// <summary>
        /// Pushing makes the step current for later Peek calls; the transition itself happens only
        /// when the caller returns an intent holding this StepInfo.
        /// </summary>
        protected StepInfo ShowStep(IStep step, Command command)
        {
            var stepInfo = new StepInfo(step, command);
            TransitionHistory.Push(stepInfo);
            return stepInfo;
        }

        protected StepInfo ShowStep(IStep step)
        {
            return ShowStep(step, Command.Continue);
		}

		protected IStep GetCurrentStep()
		{
			var currentTransitionStep = TransitionHistory.Peek().Step;
			return currentTransitionStep;
		}

		protected StepInfo GetCurrentStepInfo()
		{
			var currentTransitionStep = TransitionHistory.Peek();
			return currentTransitionStep;
		}

		/// <summary>
		/// Maps the business error's messages to page messages once, then chooses where to show
		/// them. If the step evaluator accepts this state, the messages replace those on the
		/// current step's view model and the current StepInfo is returned, so a caller can see it
		/// is the same step. Otherwise the messages go onto the step the repository gives when
		/// there is no current step. Clearing first keeps earlier messages from piling up.
		/// </summary>
		protected virtual async Task<StepInfo> TransitionOnBusinessErrorAsync(BusinessErrorModel error)
		{
            var previousTransitionStep = TransitionHistory.Peek();
            var messages = StateContext.Mapper.Map<IEnumerable<PageMessage>>(error.Messages);

            if (StateContext.StepEvaluator.IsValidState(this))
            {
                var viewModel = previousTransitionStep.Step.ViewModel;
                viewModel.Messages.Clear();

                foreach (var msg in messages)
                {
                    viewModel.Messages.Add(msg);
                }

                return previousTransitionStep;
            }
            else
            {
                var deadEndStepInfo = await StateContext.StepRepository.GetNextStepAsync(currentStep: null, viewModel: null);
                deadEndStepInfo.Step.ViewModel.Messages.Clear();

                foreach (var msg in messages)
                {
                    deadEndStepInfo.Step.ViewModel.Messages.Add(msg);
                }

                return deadEndStepInfo;
            }
        }

        /// <summary>
        /// Public entry point; the private method stays separate because the action callbacks below
        /// call it again for nested failures.
        /// </summary>
        public async Task<StepInfo> OnExceptionAsync(Exception exception)
        {
            return await OnExceptionInternalAsync(exception);
        }

        /// <summary>
        /// Returns the current top of the history, or null when it is empty. Subclasses can
        /// override it to pick where a resumable dead end leads back to.
        /// </summary>
        protected virtual Task<StepInfo> GetResumableErrorDestination()
        {
            return Task.FromResult(TransitionHistory.Any() ? TransitionHistory.Peek() : null);
        }

        private async Task<StepInfo> OnExceptionInternalAsync(Exception exception)
        {
            // Cases are tested from top to bottom, so an exception that matches more than one
            // pattern takes the first.
            switch (exception)
            {
                case RecoverableAuthenticationException ae:
                    // OpenIdResponseInvalid gets a dedicated step; any other code becomes a
                    // recoverable dead end that returns to the current step.
                    if (IsRecoverableOpenIdSystemError(ae.Code))
                    {
                        return GetOpenIdSystemErrorStep();
                    }

                    return await StateContext.StepRepository.GetRecoverableDeadEndStepAsync(
                        new PresentationError(ae.Code),
                        TransitionHistory.Peek()
                    );
                case ResumableDeadEndError re:
                    var destination = await GetResumableErrorDestination();

                    return await StateContext.StepRepository.GetRecoverableDeadEndStepAsync(
                        new PresentationError(re.Code, re.Title, re.Description),
                        destination
                    );
                case RecoverablePoiError poiAttentionRequiredError:
                    // The action runs the error's own Action and blocks until it finishes. If it
                    // fails, the failure is classified again by this method and that step is
                    // shown. If it succeeds, the resumable destination is shown.
                    return await StateContext.StepRepository.GetRecoverableDeadEndStepAsync(
                        new PresentationErrorWithAction(
                            poiAttentionRequiredError.Code,
                            poiAttentionRequiredError.Title,
                            poiAttentionRequiredError.Description,
                            () =>
                            {
                                var task = poiAttentionRequiredError.Action();
                                try
                                {
                                    // Wait wraps a task failure in an AggregateException, which is
                                    // why the catch passes on InnerException rather than the
                                    // wrapper.
                                    task.Wait();
                                }
                                catch (Exception e)
                                {
                                    return OnExceptionInternalAsync(e.InnerException).Result.Step;
                                }

                                return (GetResumableErrorDestination()).Result.Step;
                            }
                        ),
                        null
                    );
                case RecoverableDeadEndErrorWithAction recoverableDealEndError:
                    // Same pattern as the case above, but a successful action leads to the step
                    // the repository returns for no current step instead of the resumable
                    // destination.
                    return await StateContext.StepRepository.GetRecoverableDeadEndStepAsync(
                        new PresentationErrorWithAction(
                            recoverableDealEndError.Code,
                            recoverableDealEndError.Title,
                            recoverableDealEndError.Description, 
                            () =>
                            {
                                var task = recoverableDealEndError.Action();
                                try
                                {
                                    task.Wait();
                                }
                                catch (Exception e)
                                {
                                    return OnExceptionInternalAsync(e.InnerException).Result.Step;
                                }

                                return StateContext.StepRepository.GetNextStepAsync(null, null).Result.Step;
                            }
                        ),
                        null
                    );
                // No destination is passed, unlike the resumable case.
                case RecoverableDeadEndError re:
                    return await StateContext.StepRepository.GetRecoverableDeadEndStepAsync(
                        new PresentationError(re.Code, re.Title, re.Description),
                        null
                    );
                default:
                    _logShipperComponent.Ship(exception);
                    // For reset-app codes this call has already cleared local credentials and
                    // notifications before any step below is chosen.
                    var presentationError = GetDeadEndPresentationError(exception);
                    
                    // Checked before IsResetApp because ProcessFailed is also in the reset-app
                    // list; without this order it would get the generic reset dead end instead of
                    // ImplicitBindResetStep.
                    if (presentationError.Code == BusinessExceptionCode.ProcessFailed.ToString())
                    {
                        string errorCode = null;
                        string title = null;
                        string desc = null;
                        // The details are copied only when the wrapped exception is a
                        // ProcessFailedException; otherwise the step gets null code, title and
                        // description.
                        if (presentationError.Exception is ProcessFailedException processFailedException)
                        {
                            errorCode = processFailedException.ErrorCode;
                            title = processFailedException.Title;
                            desc = processFailedException.Description;
                        }

                        return new StepInfo(new ImplicitBindResetStep(this, StateContext.NavigationMediator, errorCode, title, desc), Command.Continue);
                    }
                    
                    if (IsResetApp(presentationError.Code))
                    {
                        return await StateContext.StepRepository.GetRecoverableDeadEndStepAsync(presentationError, null);
                    }

                    if (IsCertificatePinningError(presentationError.Code))
                    {
                        // The error carries the NavigateToAppStore callback, so the store step is
                        // created only when that action is used.
                        return await StateContext.StepRepository.GetRecoverableDeadEndStepAsync(
                            new CertificatePinningPresentationError(presentationError.Code, NavigateToAppStore)
                            ,null);
                    }

                    return StateContext.StepRepository.GetDeadEndStep(presentationError);
            }
        }

        private IStep NavigateToAppStore()
        {
            return new NavigateToStoreStep(this); 
        }

		/// <summary>
		/// AggregateException and AutoMapperMappingException are unwrapped with GetBaseException,
		/// which gives the innermost exception, and the result is classified again. A DeadEndError
		/// keeps its own code, title and description and is not logged. Any other exception takes
		/// its code from CodedException, or UNK000001 if it has none. Example: an
		/// AggregateException around a CodedException with a reset-app code is unwrapped, logged,
		/// resets the app settings and gets the reset error.
		/// </summary>
		public PresentationError GetDeadEndPresentationError(Exception exception)
		{
		    if (exception is AggregateException aggregateException)
		    {
				var innerException = aggregateException.GetBaseException();
		        return GetDeadEndPresentationError(innerException);
		    }

		    if (exception is AutoMapperMappingException autoMapperException)
		    {
				var innerException = autoMapperException.GetBaseException();
		        return GetDeadEndPresentationError(innerException);
		    }

		    if (exception is DeadEndError businessError)
			{
				return new PresentationError(businessError.Code, businessError.Title, businessError.Description);
			}

		    var code = "UNK000001";
		    if (exception is CodedException cd)
		    {
		        code = cd.Code;
		    }

            StateContext.Logger.Info($"Presenting dead end error {code} ({exception.Message})");
			if (IsResetApp(code))
			{
				// Side effect: building the error for a reset-app code also wipes the stored
				// credentials and notification enrolment.
				ResetApplicationSettings();
				return ResetPresentationErrorCreator.Create(code, exception);
			}

		    if (code == "NWK000001")
		    {
				return new NetworkUnavailablePresentationError(code);
			}

			if(code == "NWK000003")
			{
				return new ServiceUnavailablePresentationError(code);
			}

			return new PresentationError(code, "System error", "An error has occurred while processing your request.<br><br>Close the app and try again.");
		}

		/// <summary>
		/// The intent has no from-step and goes to the repository's initial step once the settings
		/// are cleared.
		/// </summary>
		public void ResetApplication()
		{
		    StateContext.NavigationMediator.TryNavigationAction(async () =>
		    {
		        try
		        {
					ResetApplicationSettings();
					var step = await StateContext.StepRepository.GetInitialStepAsync();
		            return new TransitionIntent(null, step);
		        }
		        catch (Exception ex)
		        {
		            var errorStep = await OnExceptionAsync(ex);
					return new TransitionIntent(fromStep: null, toStepInfo: errorStep);
				}
            });
		}

		/// <summary>
		/// A failure to disable notifications is ignored, so clearing credentials and unenrolling
		/// still run.
		/// </summary>
		private void ResetApplicationSettings()
		{
            try
            {
				DeviceRegistrationComponent.DisableDeviceNotificationsAsync().Wait();
            }
            catch
            {
                // ignored
            }
            
		    LocalCredentialComponent.Clear();
			DeviceRegistrationComponent.UnenrollFromNotifications();
		}

        /// <summary>
        /// Same steps as ResetApplication, written inline so that ClearExceptDeviceAddress can keep
        /// the device address in place of a full Clear.
        /// </summary>
        public void ResetDeviceApplication()
        {
		    StateContext.NavigationMediator.TryNavigationAction(async () =>
		    {
		        try
		        {
                    try
                    {
                        DeviceRegistrationComponent.DisableDeviceNotificationsAsync().Wait();
                    }
                    catch { }

                    LocalCredentialComponent.ClearExceptDeviceAddress();
                    DeviceRegistrationComponent.UnenrollFromNotifications();
					var step = await StateContext.StepRepository.GetInitialStepAsync();
		            return new TransitionIntent(null, step);
		        }
		        catch (Exception ex)
		        {
		            var errorStep = await OnExceptionAsync(ex);
					return new TransitionIntent(fromStep: null, toStepInfo: errorStep);
				}
            });
        }

        /// <summary>
        /// The browse step is not pushed onto the history, so GetCurrentStep still returns the step
        /// shown before the browser opened.
        /// </summary>
        public void LaunchUrl(string url)
        {
		    StateContext.NavigationMediator.TryNavigationAction(async () =>
		    {
		        try
		        {
		            var destinationStep = new BrowseStep(this, new BrowseViewModel(url));

		            return new TransitionIntent(GetCurrentStep(), destinationStep, Command.Continue);
		        }
		        catch (Exception ex)
		        {
		            var currentStep = GetCurrentStep();
		            var errorStep = await OnExceptionAsync(ex);
					return new TransitionIntent(currentStep, errorStep);
				}
            });
        }

        /// <summary>
        /// Opens a fixed help page through LaunchUrl.
        /// </summary>
        public void OnHelp()
        {
            LaunchUrl("https://www.identity-portal.example/help");
        }

        /// <summary>
        /// Unlike LaunchUrl, the tutorial step is pushed, so it becomes current and back navigation
        /// can leave it. The current step is read first, because after ShowStep the top is the
        /// tutorial itself.
        /// </summary>
        public void OnShowTutorial()
        {
		    StateContext.NavigationMediator.TryNavigationAction(async () =>
		    {
		        try
				{
					var currentStep = GetCurrentStep();
					var destinationStepInfo = ShowStep(new TutorialStep(this, StateContext.NavigationMediator));
		            return new TransitionIntent(currentStep, destinationStepInfo);
		        }
		        catch (Exception ex)
		        {
		            var currentStep = GetCurrentStep();
		            var errorStepInfo = await OnExceptionAsync(ex);
		            return new TransitionIntent(currentStep, errorStepInfo);
		        }
            });
        }

		/// <summary>
		/// Matches exact enum names as strings, so a null or differently cased code gives false.
		/// ProcessFailed is in the list but is caught earlier in the default branch.
		/// </summary>
		private bool IsResetApp(string errorCode)
		{
			return new[] { BusinessExceptionCode.RolledDevice.ToString(),
				           BusinessExceptionCode.BindingFailed.ToString(),
				           BusinessExceptionCode.IntegrityFailed.ToString(),
				           BusinessExceptionCode.CallInsideCall.ToString(),
				           BusinessExceptionCode.ProcessFailed.ToString(),
				           BusinessExceptionCode.InvalidatedEnvironment.ToString(),
			               CryptoExceptionCode.CRY000006.ToString(),
				           StorageExceptionCode.Inaccessible.ToString(),
			}.Contains(errorCode);
		}

		private bool IsCertificatePinningError(string errorCode)
		{
			return "CER000001".Equals(errorCode);
		}

		private bool IsRecoverableOpenIdSystemError(string errorCode)
		{
			return BusinessExceptionCode.OpenIdResponseInvalid.ToString().Equals(errorCode);
		}

		private StepInfo GetOpenIdSystemErrorStep()
		{
			// Built directly rather than through the repository, and not pushed onto the history.
			return new StepInfo(new OpenIdSystemErrorStep(this, StateContext.NavigationMediator), Command.Continue);
		}

        /// <summary>
        /// Logs out locally first, then finalises to the next step; if logout throws, the error
        /// step is shown instead.
        /// </summary>
        public void Logout()
        {
		    StateContext.NavigationMediator.TryNavigationAction(async () =>
		    {
		        try
		        {
		            LocalCredentialComponent.Logout();
					var currentStep = GetCurrentStep();
		            var stepInfo = await FinaliseStateAsync(command: Command.Continue);
					return new TransitionIntent(currentStep, stepInfo);
		        }
		        catch (Exception ex)
		        {
		            var currentStep = GetCurrentStep();
		            var errorStepInfo = await OnExceptionAsync(ex);
		            return new TransitionIntent(currentStep, errorStepInfo);
		        }
		    });
        }

        public IEnumerable<DismissableAlertModel> GetSystemMessages()
        {
            // Select is deferred, so each alert's type is mapped only when the result is
            // enumerated.
            return StateContext.VersionComponent.GetSystemMessages()
                .Select(alert => new DismissableAlertModel(alert.Message, StateContext.Mapper.Map<AlertType>(alert.Type), alert.AlertKey));
        }

        public void OnDismissAlert(DismissableAlertModel alert)
        {
            StateContext.VersionComponent.DismissAlert(alert.AlertKey);
        }
	}
}
