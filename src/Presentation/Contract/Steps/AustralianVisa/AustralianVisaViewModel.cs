/*
 * Builds the Australian visa verification form and its step contract. The view model creates five
 * inputs, an information box and three buttons. Their clicks call OnSubmit, OnBack and OnHelp on
 * the CaptureAustralianVisaDetailsStep, which decides what happens next. Only the five inputs go
 * into Inputs; the labels, checkbox, message box and buttons are display or action controls. After
 * a failed submission, only the consent input is cleared.
 */
using System.Collections.Generic;
using pribeRel.Presentation.Contract.Controls;
using pribeRel.Presentation.Contract.Inputs;

namespace pribeRel.Presentation.Contract.Steps.AustralianVisa
{
    public class AustralianVisaViewModel : FormViewModel
    {
        protected override string StepName => "document.australianvisa";

        const string ScreenBarString = "Australian visa";

        public LabelControl ScreenBar { get; }
        public CheckboxControl ConsentProvidedSelect { get; }

        public LabelControl Title { get; }
        public MessageBoxControl Information { get; }
        
        public VisaDocumentNumberInput VisaDocumentNumber { get; }
        public VisaGivenNameInput GivenName { get; }
        public VisaFamilyNameInput FamilyName { get; }
        public BirthDateInput DateOfBirth { get; }
        public ConsentInput ConsentProvided { get; }
        public LabelledButtonControl Submit { get; }
        public IconButtonControl Back { get; }
        public LabelledLinkButtonControl Help { get; }
        public ResourceImageControl InfoIcon { get; }

        public AustralianVisaViewModel(INavigationMediator navigationMediator, CaptureAustralianVisaDetailsStep step) : base (navigationMediator)
        {
            // Title and ScreenBar show the same text under the same locator key.
            Title = new LabelControl(ScreenBarString, CreateLocatorIdentifier("title"));
            ScreenBar = new LabelControl(ScreenBarString, CreateLocatorIdentifier("title"));

            VisaDocumentNumber = new VisaDocumentNumberInput("Passport number", CreateLocatorIdentifier("passportnumber"), InputMetaData.VisaDocumentNumber);
            GivenName = new VisaGivenNameInput("Given name/s", CreateLocatorIdentifier("givennames"));
            FamilyName = new VisaFamilyNameInput("Family name", CreateLocatorIdentifier("familyname"));
            DateOfBirth = new BirthDateInput("Date of birth", CreateLocatorIdentifier("dateofbirth"), InputMetaData.DateOfBirth, 13, 100);
            ConsentProvided = new ConsentInput("I consent to have my visa details verified with the Department of Home Affairs.", CreateLocatorIdentifier("consent"), false, InputMetaData.Consent);

            // This checkbox shares the "consent" locator key with ConsentProvided but is not in
            // Inputs.
            ConsentProvidedSelect = new CheckboxControl(CreateLocatorIdentifier("consent"));

            Information = new MessageBoxControl("<b>To verify your Australian visa</b><br/>Enter your foreign passport details (includes NZ citizens). Temporary residents must be in Australia.<br/><br/><a href=\"https://www.identity-app.example/visa\">Help verifying your visa.</a>", CreateLocatorIdentifier("infotext"), "Info alert", "Alert message");

            // Any new input must be added to this list as well as created above; otherwise it is
            // left out of Inputs.
            Inputs = new List<IInput> { VisaDocumentNumber, GivenName, FamilyName, DateOfBirth, ConsentProvided };

            Submit = new LabelledButtonControl(navigationMediator, step.OnSubmit, "Submit", CreateLocatorIdentifier("submit"), "Verifies Australian visa details");
            Back = new IconButtonControl(navigationMediator, step.OnBack, ButtonIconType.BackIcon, CreateLocatorIdentifier("back"), "Back", "Returns back");
            // The hint text names the help link after passing it through
            // CommonLinks.LinkWithoutProtocol.
            Help = new LabelledLinkButtonControl(navigationMediator, step.OnHelp, "Help", CreateLocatorIdentifier("help.link"), $"Opens {CommonLinks.LinkWithoutProtocol("https://www.identity-app.example/verifyhelp")} in browser");

            InfoIcon = new ResourceImageControl(CreateLocatorIdentifier("infotext.icon"), "Info icon");
        }

        /// <summary>
        /// Only ConsentProvided is reset here; the other four inputs keep what the user entered.
        /// </summary>
        public override void OnFailedSubmissionAttempt()
        {
            // Fudge to let user know they need to check that box again.
            ConsentProvided.ResetValue();
        }
    }

    /// <summary>
    /// Callbacks that the form's Back, Submit and Help buttons call.
    /// </summary>
    public abstract class CaptureAustralianVisaDetailsStep : StepBase<AustralianVisaViewModel>
    {
        public abstract void OnBack();
        public abstract void OnSubmit();
        public abstract void OnHelp();
    }
}
