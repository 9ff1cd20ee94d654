/*
 * Signs the user in with a password or biometrics and, on success, loads the user's POI before
 * finalising the state. Both login paths call the local credential component and then share Login,
 * which handles a rejected attempt in place and otherwise tries the keystore to choose the
 * authentication type for GetPoiAsync. Each public action wraps its work in TryNavigationAction
 * and turns caught exceptions into a step via OnExceptionAsync; the login actions drop a result
 * equal to the current step so a rejected login doesn't navigate. An expired session for a reason
 * other than UserDidNotLogOut starts on LoginStep, anything else on AuthenticateStep.
 */
using System;
using System.Threading.Tasks;
using pribeRel.Business.Contract;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Business.Contract.Common.Session;
using pribeRel.Business.Contract.Component;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.States;
using pribeRel.Presentation.Contract.Steps.Authenticate;
using pribeRel.Presentation.Contract.Transition;
using pribeRel.Presentation.Steps;
using LoginResult = pribeRel.Business.Contract.Model.LoginResult;

namespace pribeRel.Presentation.States
{
    public class AuthenticateState : BaseState
    {
        private readonly IPoiComponent _poiComponent;
        private readonly ITokenServiceComponent _tokenServiceComponent;
        /// <summary>
        /// May be null; CreateInitialStep checks for that before reading it.
        /// </summary>
        private readonly ISession _currentSession;

        public AuthenticateState(
            IStateContext stateContext,
            ILocalCredentialComponent localCredentialComponent,
            IPoiComponent poiComponent,
            ITokenServiceComponent tokenServiceComponent,
            IDeviceRegistrationComponent deviceRegistrationComponent,
            ILogShipperComponent logShipperComponent,
            ISession currentSession
        ) : base(
            stateContext,
            localCredentialComponent,
            deviceRegistrationComponent,
            logShipperComponent
        )
        {
            _tokenServiceComponent = tokenServiceComponent;
            _poiComponent = poiComponent;
            _currentSession = currentSession;
        }

        /// <summary>
        /// Shows a new AuthenticateStep configured with the given biometric flag and password
        /// status.
        /// </summary>
        internal void OnLogin(
            bool useBiometrics,
            PasswordStatus passwordStatus
        )
        {
            StateContext.NavigationMediator.TryNavigationAction(
                async () =>
                {
                    try
                    {
                        var nextStep =
                            new AuthenticateStep(
                                this,
                                StateContext.NavigationMediator,
                                useBiometrics,
                                passwordStatus
                            );

                        var currentStep = GetCurrentStep();

                        var stepInfo =
                            ShowStep(nextStep);

                        return new TransitionIntent(currentStep, stepInfo);
                    }
                    catch (Exception exception)
                    {
                        return new TransitionIntent(
                            GetCurrentStep(),
                            await OnExceptionAsync(exception)
                        );
                    }
                }
            );
        }

        /// <summary>
        /// The as cast gives null for anything that is not a LoginContext, and the AuthenticateStep
        /// branch reads UseBiometrics and PasswordStatus from it directly, so that branch needs a
        /// LoginContext.
        /// </summary>
        protected override IStep CreateInitialStep(IViewModel viewModel)
        {
            var loginContext = viewModel as LoginContext;

            // Only an ExpiredContext whose reason is not UserDidNotLogOut leads to LoginStep; a
            // null session, any other context, or that reason falls through to AuthenticateStep.
            if (_currentSession != null &&
                _currentSession.AuthenticatedContext is ExpiredContext expired &&
                expired.ExpiryReason != LogoutReason.UserDidNotLogOut)
            {
                return new LoginStep(
                    this,
                    StateContext.NavigationMediator,
                    loginContext
                );
            }

            return new AuthenticateStep(
                this,
                StateContext.NavigationMediator,
                loginContext.UseBiometrics,
                loginContext.PasswordStatus
            );
        }

        /// <summary>
        /// On the biometric path, the resulting StepInfo is shown with its own command before the
        /// intent is built.
        /// </summary>
        public void OnBiometricAuthenticationAsync(
            AuthenticateViewModel viewModel
        )
        {
            StateContext.NavigationMediator.TryNavigationAction(
                async () =>
                {
                    try
                    {
                        var loginResult = await LoginWithBiometric(viewModel);

                        // A null result, or one pointing at the step already shown such as after a
                        // rejected login that only updated the view model, means no intent is
                        // returned.
                        if (loginResult == null || loginResult.Step == GetCurrentStep())
                        {
                            return null;
                        }

                        return new TransitionIntent(
                            GetCurrentStep(),
                            ShowStep(loginResult.Step, loginResult.Command)
                        );
                    }
                    catch (Exception exception)
                    {
                        return new TransitionIntent(GetCurrentStep(), await OnExceptionAsync(exception));
                    }
                }
            );
        }

        /// <summary>
        /// On the password path, unlike the biometric one, the StepInfo from Login goes into the
        /// intent as is, without a ShowStep call.
        /// </summary>
        public void OnPasswordAuthenticationAsync(
            AuthenticateViewModel viewModel
        )
        {
            StateContext.NavigationMediator.TryNavigationAction(
                async () =>
                {
                    try
                    {
                        var loginResult = await LoginWithPassword(viewModel);

                        if (loginResult == null || loginResult.Step == GetCurrentStep())
                        {
                            return null;
                        }

                        return new TransitionIntent(
                            GetCurrentStep(),
                            loginResult
                        );
                    }
                    catch (Exception exception)
                    {
                        return new TransitionIntent(GetCurrentStep(), await OnExceptionAsync(exception));
                    }
                }
            );
        }

        public void OnForgottenPasswordAsync()
        {
            StateContext.NavigationMediator.TryNavigationAction(
                async () =>
                {
                    try
                    {
                        IStep currentStep = GetCurrentStep();

                        var nextStep =
                            ShowStep(new ForgottenPasswordStep(
                                this,
                                StateContext.NavigationMediator
                            ));

                        return new TransitionIntent(
                            currentStep,
                            nextStep
                        );
                    }
                    catch (Exception exception)
                    {
                        return new TransitionIntent(
                            GetCurrentStep(),
                            await OnExceptionAsync(exception)
                        );
                    }
                }
            );
        }

        /// <summary>
        /// Reads the password from the view model's PasswordInput and hands the result, with the
        /// view model, to Login.
        /// </summary>
        private async Task<StepInfo> LoginWithPassword(
            AuthenticateViewModel viewModel
        )
        {
            LoginResult loginResult = await LocalCredentialComponent.LoginUsingPasswordAsync(
                viewModel.PasswordInput.Value
            );

            return await Login(loginResult, viewModel);
        }

        private async Task<StepInfo> LoginWithBiometric(
            AuthenticateViewModel viewModel
        )
        {
            LoginResult loginResult = await LocalCredentialComponent.LoginUsingBiometricAsync();

            return await Login(loginResult, viewModel);
        }

        /// <summary>
        /// Shared tail of both login paths; returns the top history entry for a rejected login, an
        /// ExpiredCredentialStep, a business error step, or the step FinaliseStateAsync gives after
        /// the POI loads.
        /// </summary>
        private async Task<StepInfo> Login(
            LoginResult loginResult,
            AuthenticateViewModel viewModel
        )
        {
            if (loginResult.Authenticated == false)
            {
                var currentStepInfo = TransitionHistory.Peek();

                // A LockedDelay above zero clears the messages without adding the invalid-password
                // error; zero or below replaces them with that error.
                if (loginResult.LockedDelay > 0)
                {
                    viewModel.Messages.Clear();
                }
                else
                {
                    viewModel.Messages.Clear();

                    viewModel.Messages.Add(new PageMessage()
                    {
                        Description = "The password you entered was invalid",
                        Type = "ERROR"
                    });
                }

                // The password field is emptied and PasswordStatus is given the remaining attempts
                // and lock delay from the login result.
                if (viewModel != null)
                {
                    viewModel.PasswordInput.Value = "";
                    viewModel.PasswordStatus.UpdateStatus(loginResult.RemainingAttempts, loginResult.LockedDelay);
                }

                return currentStepInfo;
            }

            // A successful login clears the biometrics-cancelled flag on the view model.
            viewModel.IsBiometricsCancelled = false;

            try
            {
                LoginResult keystoreResult = await LocalCredentialComponent.LoginUsingKeystoreAsync();

                // An expired keystore certificate ends the login on ExpiredCredentialStep with
                // Command.Reset, before any POI request.
                if (keystoreResult.CertificateExpired)
                {
                    return new StepInfo(
                        new ExpiredCredentialStep(
                            this,
                            StateContext.NavigationMediator
                        ),
                        Command.Reset
                    );
                }

                // Without keystore authentication an Assertion token is created first and the POI
                // is requested as Repudiable; a keystore login requests it as Nonrepudiable.
                if (keystoreResult.Authenticated == false)
                {
                    await _tokenServiceComponent.CreateAsync(
                        BusinessTokenType.Assertion
                    );

                    return await GetPoiAsync(
                        AuthenticationType.Repudiable
                    );
                }

                return await GetPoiAsync(
                    AuthenticationType.Nonrepudiable
                );
            }
            catch (Exception exception)
            {
                return await OnExceptionAsync(exception);
            }
        }

        /// <summary>
        /// Asks the POI component for the POI with the given authentication type; a business error
        /// becomes its mapped step, and success finalises the state with no view model and
        /// Command.Reset.
        /// </summary>
        private async Task<StepInfo> GetPoiAsync(
            AuthenticationType authenticationType
        )
        {
            try
            {
                var getPoiResult = await _poiComponent.GetPoiAsync(
                    authenticationType
                );

                if (getPoiResult.HasError)
                {
                    return await TransitionOnBusinessErrorAsync(getPoiResult.Error);
                }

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
