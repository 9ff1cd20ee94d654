/*
 * Builds the shared change of name certificate form: a summary of the current and proposed names,
 * a state picker, name, birth date, registration number and consent inputs, and an information
 * alert. Choosing a state drives the rest of the form through a PropertyChanged listener on State.
 * The listener shows or hides the input form, swaps the alert text for that state's rule, tells
 * the state-aware inputs and clears every input except State. Several inputs read the state
 * through a () => State.Value delegate, so their checks follow the current choice rather than a
 * copied value. Subclasses add the buttons and step wiring.
 */
using System.Collections.Generic;
using GalaSoft.MvvmLight;
using pribeRel.Presentation.Contract.Controls;
using pribeRel.Presentation.Contract.Inputs;
using pribeRel.Presentation.Contract.Steps.Linking;

namespace pribeRel.Presentation.Contract.Steps.Linking.Document
{
    public abstract class ChangeOfNameCertificateDocumentViewModel : FormViewModel
    {
        /// <summary>
        /// Shown at start and whenever the chosen state is blank or has no entry in
        /// StateInformationAlertDictionary.
        /// </summary>
        private readonly string InformationAlertDefaultString = "For now, pribeRel can only verify change of name certificates issued in ACT, NT, SA, and TAS.<br/><br/><a href=\"https://www.priberel.gov.au/changeofnamecertificate\">Help with change of name certificates.</a>";
        /// <summary>
        /// Keys are StatesEnum names as strings, so a lookup hits only when State.Value is exactly
        /// one of them, e.g. "NT"; any other value falls back to the default text.
        /// </summary>
        private readonly Dictionary<string, string> StateInformationAlertDictionary = new Dictionary<string, string> {
            {StatesEnum.ACT.ToString(), "pribeRel can only verify change of name certificates issued <b>after January 1930.</b><br/><br/><a href=\"https://www.priberel.gov.au/changeofnamecertificate\">Help with change of name certificates.</a>"},
            {StatesEnum.NT.ToString(), "pribeRel can only verify change of name certificates issued <b>after January 1947.</b><br/><br/><a href=\"https://www.priberel.gov.au/changeofnamecertificate\">Help with change of name certificates.</a>"},
            {StatesEnum.SA.ToString(), "pribeRel can only verify change of name certificates issued <b>after January 1990.</b><br/><br/><a href=\"https://www.priberel.gov.au/changeofnamecertificate\">Help with change of name certificates.</a>"},
            {StatesEnum.TAS.ToString(), "pribeRel can only verify change of name certificates issued <b>after November 2000.</b><br/><br/><a href=\"https://www.priberel.gov.au/changeofnamecertificate\">Help with change of name certificates.</a>"},
        };

        public LabelControl TitleHeader;

        protected override string StepName => "document.changeofnamecertificate";
        public string Title => "Change of name certificate";

        public TitledLabelControl SummaryText { get; }
        public NameChangeStateInput State { get; }
        public MessageBoxControl StateInformationAlert { get; }
        /// <summary>
        /// OnStateChange sets its Visible flag to true only when a non-blank state is chosen.
        /// </summary>
        public BooleanControl ShowInputForm { get; }
        public ChangeOfNameCertificateGivenNameInput GivenName { get; }
        public ChangeOfNameCertificateFamilyNameInput FamilyName { get; }
        public ChangeOfNameCertificateGivenNameInput PreviousGivenName { get; }
        public ChangeOfNameCertificateFamilyNameInput PreviousFamilyName { get; }
        public BirthDateInput DateOfBirth { get; }
        public ChangeOfNameCertificateRegistrationNumberInput RegistrationNumber { get; }
        public ConsentInput ConsentProvided { get; }
        
        protected ChangeOfNameCertificateDocumentViewModel(INavigationMediator navigationMediator, NameChangeContext nameChangeContext) : base(navigationMediator)
        {
            TitleHeader = new LabelControl(Title, CreateLocatorIdentifier("title"));
            // Starts visible with the default text; OnStateChange only replaces the label and
            // never changes Visible.
            StateInformationAlert = new MessageBoxControl(InformationAlertDefaultString, CreateLocatorIdentifier("infotext"), "Info alert", "Alert message") {Visible = true};
            ShowInputForm = new BooleanControl(false);
            SummaryText = new TitledLabelControl("Your name is different", $"Your pribeRel name is<br/><b>{nameChangeContext.CurrentName}</b><br/>Your {nameChangeContext.LinkingDocumentName} name is<br/><b>{nameChangeContext.ProposedName}</b>", CreateLocatorIdentifier("summary"));
            State = new NameChangeStateInput("State", "Select state", CreateLocatorIdentifier("state"), InputMetaData.NameChangeCertificateState);
            // The delegate is read each time it is called, so this input sees the state chosen at
            // that moment, not the one at construction.
            GivenName = new ChangeOfNameCertificateGivenNameInput("Current given name/s", CreateLocatorIdentifier("currentgivennames"), () => State.Value, InputMetaData.GivenName);
            FamilyName = new ChangeOfNameCertificateFamilyNameInput("Current family name", CreateLocatorIdentifier("currentfamilyname"), true, 1, 50, () => State.Value, InputMetaData.FamilyName);
            PreviousGivenName = new ChangeOfNameCertificateGivenNameInput("Previous given name/s", CreateLocatorIdentifier("previousgivennames"), () => State.Value, InputMetaData.PreviousGivenName);
            PreviousFamilyName = new ChangeOfNameCertificateFamilyNameInput("Previous family name", CreateLocatorIdentifier("previousfamilyname"), true, 1, 50, () => State.Value, InputMetaData.PreviousFamilyName);
            DateOfBirth = new BirthDateInput("Date of birth", CreateLocatorIdentifier("dateofbirth"), InputMetaData.DateOfBirth, 13, 100);
            RegistrationNumber = new ChangeOfNameCertificateRegistrationNumberInput("Registration number", CreateLocatorIdentifier("registrationnumber"), () => State.Value, InputMetaData.RegistrationNumber);
            ConsentProvided = new ConsentInput("I consent to have my change of name certificate verified with the state/territory office.", CreateLocatorIdentifier("consent"), false, InputMetaData.Consent);
            // ResetFormOnStateChange walks this list, so an input left out of it keeps its value
            // when the state changes.
            Inputs = new List<IInput> { State, GivenName, FamilyName, PreviousGivenName, PreviousFamilyName, DateOfBirth, RegistrationNumber, ConsentProvided };
            // Subscribed last, once every input the handler touches has been created.
            State.PropertyChanged += StatePropertyChangeListener;
        }

        /// <summary>
        /// Ignores changes to any property other than Value, so only a new state choice resets the
        /// form.
        /// </summary>
        void StatePropertyChangeListener(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            if (eventArgs.PropertyName != "Value") return;
            OnStateChange(State.Value);
        }

        /// <summary>
        /// Runs in a fixed sequence: form visibility, alert text, GivenName.StateChanged, the reset
        /// of all non-state inputs, then RegistrationNumber.StateChanged.
        /// </summary>
        void OnStateChange(string selectedState)
        {
            // Null, empty or whitespace hides the form; e.g. "SA" shows it.
            ShowInputForm.Visible = !string.IsNullOrWhiteSpace(selectedState);
            // The null check is needed because Dictionary.TryGetValue throws ArgumentNullException
            // on a null key; e.g. "TAS" takes the TAS text, while a value not among the keys takes
            // the default.
            if (selectedState != null && StateInformationAlertDictionary.TryGetValue(selectedState, out var stateInformationAlert))
            {
                StateInformationAlert.Label = stateInformationAlert;
            }
            else
            {
                StateInformationAlert.Label = InformationAlertDefaultString;
            }
            GivenName.StateChanged();
            ResetFormOnStateChange();
            RegistrationNumber.StateChanged();
        }

        /// <summary>
        /// Compares by reference to skip State, so the user's state choice survives while every
        /// other entry is cleared.
        /// </summary>
        void ResetFormOnStateChange()
        {
            foreach (var input in Inputs)
            {
                if (input != State)
                {
                    input.ResetValue();
                }
            }
        }

        /// <summary>
        /// After a failed submission only consent is cleared, so the user must tick it again before
        /// resubmitting.
        /// </summary>
        public override void OnFailedSubmissionAttempt()
        {
            ConsentProvided.ResetValue();
        }
    }
}
