/*
 * Sets up the registration screen for creating a password: a password entry, a confirmation entry,
 * a biometrics toggle and a Next button that calls the step's OnCreateCredential. The confirmation
 * input is given the password input itself, so it compares against whatever is typed there rather
 * than a copied value.
 */
using pribeRel.Presentation.Contract.Controls;
using pribeRel.Presentation.Contract.Inputs;
using pribeRel.Presentation.Contract.Inputs.Password;

namespace pribeRel.Presentation.Contract.Steps.CapturePassword
{
    public class CapturePasswordWithBiometricViewModel : FormViewModel
    {
        public PasswordEntryInput PasswordInput { get; }
        public PasswordConfirmEntryInput PasswordConfirmation { get; }
        public BooleanInput EnableBiometrics { get; }
        public LabelledButtonControl ConfirmPassword { get; }
        protected override string StepName { get; } = "registration.createapassword";

        public CapturePasswordWithBiometricViewModel(INavigationMediator navigationMediator, CapturePasswordWithBiometricStep step)
            : base(navigationMediator)
        {
            PasswordInput = new PasswordEntryInput("Password", CreateLocatorIdentifier("passwordinput"), "TODO - add ScreenName");
            // Passing the PasswordInput instance links the two inputs, so PasswordInput has to be
            // created before this line.
            PasswordConfirmation = new PasswordConfirmEntryInput("Confirm password", CreateLocatorIdentifier("confirmpasswordinput"), PasswordInput);
            EnableBiometrics = new BooleanInput("Use biometrics", CreateLocatorIdentifier("tobereplaced"),
                true, InputMetaData.EnableBiometric, "TODO - add description for accessibility", "TODO - add description for accessibility");

            ConfirmPassword = new LabelledButtonControl(
                navigationMediator,
                step.OnCreateCredential,
                "Next",
                CreateLocatorIdentifier("onfinish"),
                "TODO - add description for accessibility");
        }
    }
}
