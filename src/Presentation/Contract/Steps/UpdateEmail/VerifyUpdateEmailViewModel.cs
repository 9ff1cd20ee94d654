/*
 * Builds the screen where the user enters the code sent to the new address. The address comes from
 * VerifyEmailContext and is written into the description, and the only input is VerificationCode.
 * Back, Next, Cancel and Resend code each call one abstract method of the step, so the screen
 * itself holds no flow logic.
 */
using System.Collections.Generic;
using pribeRel.Presentation.Contract.Controls;
using pribeRel.Presentation.Contract.Inputs;

namespace pribeRel.Presentation.Contract.Steps.UpdateEmail
{
    public class VerifyUpdateEmailViewModel : FormViewModel
    {
        protected override string StepName => "changeemail.verifyyouremail";

        public override string ScreenName => "Verify new email screen";

        public IconButtonControl BackButton { get; }
        public LabelControl ScreenBarHeader { get; }
        public LabelControl Heading { get; }
        public LabelControl Description { get; }
        public VerifyUpdateEmailCodeInput VerificationCode { get; }
        public LabelledButtonControl SubmitButton { get; }
        public LabelledButtonControl CancelButton { get; }
        public LabelledButtonControl ResendCodeButton { get; }

        /// <summary>
        /// Both step and verifyEmailContext are dereferenced here, so neither may be null.
        /// </summary>
        public VerifyUpdateEmailViewModel(INavigationMediator navigationMediator, VerifyUpdateEmailDetailsStep step, VerifyEmailContext verifyEmailContext) : base(navigationMediator)
        {
            BackButton = new IconButtonControl(
                navigationMediator,
                step.OnBack,
                ButtonIconType.BackIcon,
                CreateLocatorIdentifier("back"),
                "Back",
                "Returns back to change email");

            ScreenBarHeader = new LabelControl("Change email", CreateLocatorIdentifier("title"));
            Heading = new LabelControl("Verify your email", CreateLocatorIdentifier("heading"));
            Description = new LabelControl("Enter the 6 digit code sent to your email " + verifyEmailContext.EmailAddress, CreateLocatorIdentifier("description"));

            VerificationCode = new VerifyUpdateEmailCodeInput(CreateLocatorIdentifier("codeentry"));
            // VerificationCode is the form's only input; the four buttons are not inputs.
            Inputs = new List<IInput> { VerificationCode };

            SubmitButton = new LabelledButtonControl(
                navigationMediator,
                step.OnSubmit,
                "Next",
                CreateLocatorIdentifier("next"),
                "Verifies code");

            CancelButton = new LabelledButtonControl(
                navigationMediator,
                step.OnCancel,
                "Cancel",
                CreateLocatorIdentifier("cancel"),
                "Cancels email change");

            ResendCodeButton = new LabelledButtonControl(
                navigationMediator,
                step.OnResend,
                "Resend code",
                CreateLocatorIdentifier("resendcode"),
                "Sends a new code");
        }
    }
}
