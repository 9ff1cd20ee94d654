/*
 * Builds the form for creating a password: a password input and its confirmation input, registered
 * as the form's Inputs, plus a Next button wired to the step's OnCreateCredential and the image,
 * heading and description shown around them. Each control gets a locator identifier from
 * CreateLocatorIdentifier with its own suffix.
 */
using System.Collections.Generic;

namespace pribeRel.Presentation.Contract.Steps.CapturePassword
{
    using pribeRel.Presentation.Contract.Controls;
    using pribeRel.Presentation.Contract.Inputs;
    using pribeRel.Presentation.Contract.Inputs.Password;

    public class CapturePasswordViewModel : FormViewModel
    {
        public PasswordEntryInput PasswordInput { get; }
        public PasswordConfirmEntryInput PasswordConfirmInput { get; }

        public LabelledButtonControl ConfirmPassword { get; }
        public ResourceImageControl CapturePasswordImage { get; }
        public LabelControl CapturePasswordHeadingLabel { get; }
        public LabelControl CapturePasswordDescriptionLabel { get; }

        protected override string StepName => "registration.createapassword";

        public CapturePasswordViewModel(INavigationMediator navigationMediator, ICapturePasswordStep step) : base(navigationMediator)
        {
            PasswordInput = new PasswordEntryInput("Password", CreateLocatorIdentifier("password"), "Enter password");
            // PasswordInput must already exist here because the confirmation input is handed that
            // instance; built in the other order it would receive null.
            PasswordConfirmInput = new PasswordConfirmEntryInput("Confirm password", CreateLocatorIdentifier("confirmpassword"), PasswordInput);

            Inputs = new List<IInput>
            {
                PasswordInput,
                PasswordConfirmInput
            };

            // The step is used only here: its OnCreateCredential method is bound into the button
            // as the action to run, on the step instance passed to this constructor.
            ConfirmPassword = new LabelledButtonControl(navigationMediator, step.OnCreateCredential, "Next", CreateLocatorIdentifier("next"), "Creates password");
            CapturePasswordImage = new ResourceImageControl(CreateLocatorIdentifier("image"), "Create password");
            CapturePasswordHeadingLabel = new LabelControl("Create a password", CreateLocatorIdentifier("heading"));
            CapturePasswordDescriptionLabel = new LabelControl("It must be 10 or more characters with uppercase, lowercase and either a number or special character.", CreateLocatorIdentifier("description"));
        }
    }
}
