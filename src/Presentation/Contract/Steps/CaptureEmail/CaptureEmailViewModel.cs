/*
 * Collects the email address during registration: an image, a heading, a description, a single
 * email input and a "Get code" button that calls the step's OnNextClicked. The email input is the
 * only entry in Inputs, so form validation covers just that field, and GetEmailAddress reads its
 * value back for the step.
 */
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Controls;
using pribeRel.Presentation.Contract.Inputs;

namespace pribeRel.Presentation.Contract.Steps.CaptureEmail
{
    public class CaptureEmailViewModel : FormViewModel
    {
        protected override string StepName { get; } = "registration.emailaddress";

        public LabelledButtonControl NextButton;

        private const int EmailMaxLength = 254;
        private const string DescriptionText = "pribeRel belongs to you, choose an email where you have ongoing access.";

        public ResourceImageControl EmailAddressImage { get; }
        public LabelControl EmailEnterHeadingLabel { get; }
        public LabelControl EmailEnterDescriptionLabel { get; }
        public EmailInput EnterEmailInput { get; }




        public CaptureEmailViewModel(INavigationMediator navigationMediator, ICaptureEmailStep step) : base(navigationMediator)
        {
            NextButton = new LabelledButtonControl(
                NavigationMediator,
                step.OnNextClicked,
                "Get code",
                CreateLocatorIdentifier("getcode"),
                "Sends code");

            EmailAddressImage = new ResourceImageControl(CreateLocatorIdentifier("image"), "Specifiy email address");
            EmailEnterHeadingLabel = new LabelControl("Email address", CreateLocatorIdentifier("heading"));
            EmailEnterDescriptionLabel = new LabelControl(DescriptionText, CreateLocatorIdentifier("description"));
            EnterEmailInput = new EmailInput("Email address", CreateLocatorIdentifier("enteryouremail"), EmailMaxLength, InputMetaData.EmailAddress);

            Inputs = new List<IInput> { EnterEmailInput };
        }

        public string GetEmailAddress()
        {
            // Finds the input tagged with the email metadata and casts it. First throws
            // InvalidOperationException if no input matches, and the cast throws if the match is
            // not an EmailInput; with the Inputs set in the constructor it resolves to
            // EnterEmailInput.
            return ((EmailInput)Inputs.First(arg => arg.MetaData == InputMetaData.EmailAddress)).Value;
        }
    }
}
