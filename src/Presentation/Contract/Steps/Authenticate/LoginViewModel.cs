/*
 * Defines the login welcome screen model and LoginContext, a small IViewModel that carries the
 * biometrics flag and the password status. The second LoginViewModel constructor unpacks a
 * LoginContext and passes its values to the first. The first stores both values and builds the
 * logos, the welcome heading and a Login button whose click calls the step's OnLogin.
 */
using System.Collections.ObjectModel;
using pribeRel.Presentation.Contract.Controls;
using pribeRel.Presentation.Contract.Inputs;

namespace pribeRel.Presentation.Contract.Steps.Authenticate
{
    public class LoginViewModel
        : NotificationStepViewModel
    {
        protected override string StepName => "login";

        public override string ScreenName => "Login welcome screen";

        public bool UseBiometrics { get; }
        public PasswordStatus PasswordStatus { get; }

        public ResourceImageControl AuGovLogo { get; }
        public ResourceImageControl PribeRelLogo { get; }
        public LabelControl WelcomeText { get; }
        public LabelledButtonControl LoginButton { get; }

        public LoginViewModel(INavigationMediator navigationMediator, ILoginStep step, bool useBiometrics, PasswordStatus passwordStatus) : base (navigationMediator)
        {
            UseBiometrics = useBiometrics;
            PasswordStatus = passwordStatus;

            AuGovLogo = new ResourceImageControl(CreateLocatorIdentifier("atologo"), "Australian Government logo");
            PribeRelLogo = new ResourceImageControl(CreateLocatorIdentifier("priberellogo"), "pribeRel logo");
            WelcomeText = new LabelControl("Welcome back", CreateLocatorIdentifier("heading"));
            LoginButton = new LabelledButtonControl(navigationMediator, step.OnLogin, "Login", CreateLocatorIdentifier("login"), "Logs in to account");
        }

        /// <summary>
        /// A null context throws NullReferenceException when its properties are read.
        /// </summary>
        public LoginViewModel(INavigationMediator navigationMediator, ILoginStep step, LoginContext context) : this(navigationMediator, step, context.UseBiometrics, context.PasswordStatus)
        {
        }
    }

    /// <summary>
    /// Plain carrier of login settings. It has no error message and starts with an empty message
    /// collection created for each instance. It always reports valid and resets nothing, and
    /// ShowLoading is never set, so it stays false.
    /// </summary>
    public class LoginContext : IViewModel
    {
        /// <summary>
        /// Matches the ScreenName of LoginViewModel.
        /// </summary>
        public string ScreenName => "Login welcome screen";
        public bool UseBiometrics { get; }
        public PasswordStatus PasswordStatus { get; }
        public PageErrorMessage ErrorMessage => null;
        public ObservableCollection<PageMessage> Messages { get; } = new ObservableCollection<PageMessage>();
        public LoginContext(bool useBiometrics, PasswordStatus passwordStatus)
        {
            UseBiometrics = useBiometrics;
            PasswordStatus = passwordStatus;
        }
        public bool IsValid()
        {
            return true;
        }

        public void Reset()
        {
        }

        public bool ShowLoading { get; }
    }
}
