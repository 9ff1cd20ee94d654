/*
 * Builds the email verification screen for an address supplied by the caller: a 6-character code
 * entry, a description naming the address, and three buttons wired to the step's resend,
 * change-email and submit callbacks. The code entry is the only input, so form validation checks
 * nothing else, and GetVerificationCode hands its current value to the step.
 */
using System.Collections.Generic;
using EnsureThat;
using GalaSoft.MvvmLight;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Controls;
using pribeRel.Presentation.Contract.Inputs;

namespace pribeRel.Presentation.Contract.Steps.CaptureEmailVerification
{
    public class CaptureEmailVerificationViewModel : FormViewModel
    {
        protected override string StepName { get; } = "registration.verifyyouremail";
        public string EmailAddress { get; }
        public CodeInput VerificationCode { get; }
        public LabelledButtonControl ResendCodeButton { get; }
        public IconButtonControl ChangeEmailButton { get; }
        public LabelledButtonControl SubmitCodeButton { get; }

        public ResourceImageControl EmailVerifyImage { get; }
        public LabelControl EmailVerifyHeadingLabel { get; }
        public LabelControl EmailVerifyDescriptionLabel { get; }
        public LabelControl EmailVeriyEmailLabel { get; }
        
    

        public CaptureEmailVerificationViewModel(INavigationMediator navigationMediator, ICaptureEmailVerificationStep step, string emailAddress) : base(navigationMediator)
        {
            // EnsureThat throws for a null or empty address before anything is built; a
            // whitespace-only address passes this check.
            EnsureArg.IsNotNullOrEmpty(emailAddress);

            EmailAddress = emailAddress;

            // The 6 matches the "6 digit" wording in the description below.
            VerificationCode = new CodeInput("Verification code", CreateLocatorIdentifier("codeentry"),
                6, InputMetaData.VerificationCode);
            
            Inputs = new List<IInput>{VerificationCode};

            ResendCodeButton = new LabelledButtonControl(
                navigationMediator, 
                step.OnResendEmailVerificationCode,
                "Resend code",
                CreateLocatorIdentifier("resendcode"),
                "Sends a new code");

            // The back icon calls OnChangeEmail, so going back means changing the address.
            ChangeEmailButton = new IconButtonControl(
                navigationMediator,
                step.OnChangeEmail, 
                ButtonIconType.BackIcon,
                CreateLocatorIdentifier("back"),
                "Back",
                "Returns back to change email");

            SubmitCodeButton = new LabelledButtonControl(
                navigationMediator, 
                step.OnSendEmailVerification,
                "Next", 
                CreateLocatorIdentifier("next"),
                "Verifies code");


            EmailVerifyImage = new ResourceImageControl(CreateLocatorIdentifier("image"), "Verify email address");
            EmailVerifyHeadingLabel = new LabelControl("Verify your email", CreateLocatorIdentifier("heading"));
            // The address is fixed into the text at construction, so a different address needs a
            // new view model.
            EmailVerifyDescriptionLabel = new LabelControl("Enter the 6 digit code sent to your email " + EmailAddress, CreateLocatorIdentifier("description"));
            EmailVeriyEmailLabel = new LabelControl("", CreateLocatorIdentifier("email"));
        }

        /// <summary>
        /// Returns the raw entry value, whatever state its validation is in.
        /// </summary>
        public string GetVerificationCode()
        {
            return VerificationCode.Value;
        }
    }
}
