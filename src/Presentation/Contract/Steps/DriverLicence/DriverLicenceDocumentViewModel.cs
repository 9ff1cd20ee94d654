/*
 * Shared base for the driver licence screens, holding seven inputs, a review banner and a title
 * bar. One constructor creates blank inputs with their length limits. The other copies values from
 * an existing screen, which is how the OCR and review screens pick up what was entered. The typed
 * properties find each input in Inputs by its metadata key. A failed submission clears consent, so
 * the user has to tick it again.
 */
using pribeRel.Presentation.Contract.Controls;
using pribeRel.Presentation.Contract.Inputs;
using System.Collections.Generic;

namespace pribeRel.Presentation.Contract.Steps.DriverLicence
{
    public abstract class DriverLicenceDocumentViewModel : DocumentViewModel
    {
        public MessageBoxControl PageBanner { get; }
        public override string Title => "Driver licence";
        protected override string StepName { get; } = "document.driverlicence";
        /// <summary>
        /// Each of these looks up its input in Inputs by metadata key on every access, so it
        /// follows whichever list the constructor built.
        /// </summary>
        public DriverLicenceDocumentNumberInput DriverLicenceDocumentNumber => GetInput<DriverLicenceDocumentNumberInput>(InputMetaData.DriverLicenceDocumentNumber);
        public DriverLicenceGivenNameInput GivenName => GetInput<DriverLicenceGivenNameInput>(InputMetaData.GivenName);
        public DriverLicenceMiddleNameInput MiddleName => GetInput<DriverLicenceMiddleNameInput>(InputMetaData.MiddleName);
        public DriverLicenceFamilyNameInput FamilyName => GetInput<DriverLicenceFamilyNameInput>(InputMetaData.FamilyName);
        public BirthDateInput DateOfBirth => GetInput<BirthDateInput>(InputMetaData.DateOfBirth);
        public DriverLicenceStateInput State => GetInput<DriverLicenceStateInput>(InputMetaData.DriverLicenceState);
        public ConsentInput ConsentProvided => GetInput<ConsentInput>(InputMetaData.Consent);
        public LabelControl ScreenBar { get; }

        protected DriverLicenceDocumentViewModel(INavigationMediator navigationMediator) : base(navigationMediator)
        {
            // Family name is the only mandatory name, with 1 to 40 characters; given and middle
            // names may be empty and take up to 20.
            Inputs = new List<IInput>
            {
                new DriverLicenceDocumentNumberInput("Licence number", CreateLocatorIdentifier("licencenumber"), 1, 10, InputMetaData.DriverLicenceDocumentNumber),
                new DriverLicenceGivenNameInput(CreateLocatorIdentifier("firstname"), mandatory: false, minLength: 0, maxLength: 20, InputMetaData.GivenName),
                new DriverLicenceMiddleNameInput("Middle name", CreateLocatorIdentifier("middlename"), required:false, minLength:0, maxLength:20, InputMetaData.MiddleName),
                new DriverLicenceFamilyNameInput(CreateLocatorIdentifier("familyname"),mandatory:true, minLength:1, maxLength:40, InputMetaData.FamilyName),
                new BirthDateInput("Date of birth", CreateLocatorIdentifier("dateofbirth"), InputMetaData.DateOfBirth, 16, 100),
                new DriverLicenceStateInput("State", CreateLocatorIdentifier("state"), InputMetaData.DriverLicenceState),
                new ConsentInput("I consent to have my driver licence verified with the state/territory office.", CreateLocatorIdentifier("consent"), false, InputMetaData.Consent),
            };
            PageBanner = new MessageBoxControl("<b>Review & submit</b><br/>Ensure your details are correct", CreateLocatorIdentifier("infotext"), "Info alert", "Alert message");
            ScreenBar = new LabelControl(Title, CreateLocatorIdentifier("title"));
        }

        /// <summary>
        /// Copy constructor. Each input is rebuilt from its counterpart in copy, but consent is
        /// created fresh from the copied label with false, so agreement never carries over to the
        /// new screen.
        /// </summary>
        protected DriverLicenceDocumentViewModel(DriverLicenceDocumentViewModel copy) : base(copy.NavigationMediator)
        {
            Inputs = new List<IInput>
            {
                new DriverLicenceDocumentNumberInput(copy.DriverLicenceDocumentNumber, CreateLocatorIdentifier("licencenumber")),
                new DriverLicenceGivenNameInput(copy.GivenName, CreateLocatorIdentifier("firstname")),
                new DriverLicenceMiddleNameInput(copy.MiddleName, CreateLocatorIdentifier("middlename")),
                new DriverLicenceFamilyNameInput(copy.FamilyName, CreateLocatorIdentifier("familyname")),
                new BirthDateInput(copy.DateOfBirth, CreateLocatorIdentifier("dateofbirth")),
                new DriverLicenceStateInput(copy.State, CreateLocatorIdentifier("state")),
                new ConsentInput(copy.ConsentProvided.Label, CreateLocatorIdentifier("consent"), false, InputMetaData.Consent),
            };

            // Copies messages one by one, so the new screen starts with the same messages as copy.
            foreach (var message in copy.Messages)
            {
                Messages.Add(message);
            }
            PageBanner = new MessageBoxControl("<b>Review & submit</b><br/>Ensure your details are correct", CreateLocatorIdentifier("infotext"), "Info alert", "Alert message");
            ScreenBar = new LabelControl(Title, CreateLocatorIdentifier("title"));
        }

        /// <summary>
        /// Clearing consent after a failed attempt means it must be ticked again before
        /// resubmitting.
        /// </summary>
        public override void OnFailedSubmissionAttempt() => ConsentProvided.ResetValue();
    }
}
