/*
 * Marriage certificate form whose behaviour depends on the chosen registration state. The
 * constructor builds every control and input, registers the inputs in a fixed order, and then
 * listens for changes to the RegistrationState value. Each change shows the registration date only
 * for QLD and shows that state's information text. It reveals the rest of the form once a state is
 * chosen, makes the state-dependent inputs rebuild their rules, and then clears every other input.
 * Name, number and date inputs read the state through lambdas, so they always see the current
 * selection. A failed submit resets only consent.
 */
using System.Collections.Generic;
using System.ComponentModel;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Controls;
using pribeRel.Presentation.Contract.Inputs;
using Newtonsoft.Json;

namespace pribeRel.Presentation.Contract.Steps.Linking.Document
{
    public abstract class MarriageCertificateDocumentViewModel : DocumentViewModel
    {
        /// <summary>
        /// Length limits for the first person's name inputs. Given names may be empty (minimum 0)
        /// up to 60 characters, while the family name needs 1 to 50. The second person's inputs get
        /// no limits from this class.
        /// </summary>
        private const string GivenNamePlaceholder = "Given name/s";
        private const string FamilyNamePlaceholder = "Family name";
        private const int GivenNameMinChar = 0;
        private const int GivenNameMaxChar = 60;
        private const int FamilyNameMinChar = 1;
        private const int FamilyNameMaxChar = 50;
        private const string RegistrationNumberPlaceholder = "Registration number";
        private const string DateOfEventPlaceholder = "dd/mm/yyyy";
        private const string RegistrationStatePlaceholder = "Select state";
        private const string InformationText1 = "pribeRel can only verify marriage certificates issued after";
        private const string InformationText2 = "Help with marriage certificates.</a>";
        protected override string StepName => "document.marriagecertificate";

        public LabelControl AcceptableCertificateHeadsUp { get; private set; }

        public override string Title => "Marriage certificate";
        public LabelControl ScreenBarTitle { get; }
        public TitledLabelControl SummaryText { get; }
        public StateInput RegistrationState { get; }
        public MessageBoxControl Information { get; }
        public LabelControl FirstPersonListHeader { get; }
        public MarriageCertificateGivenNameInput GivenName { get; }
        public MarriageCertificateFamilyNameInput FamilyName { get; }
        public LabelControl SecondPersonListHeader { get; }
        public MarriageCertificateSecondaryGivenNameInput GivenName2 { get; }
        public MarriageCertificateSecondaryFamilyNameInput FamilyName2 { get; }
        /// <summary>
        /// Records whether the user is the first or the second person listed on the certificate.
        /// </summary>
        public MarriageCertificatePersonInput NameSelector { get; }
        public MarriageCertificateRegistrationNumberInput RegistrationNumber { get; }
        public MarriageCertificateRegistrationDateInput RegistrationDate { get; }
        public MarriageDateInput DateOfEvent { get; }
        public ConsentInput ConsentProvided { get; }
        public BooleanControl ShowInputForm { get; }

        /// <summary>
        /// Keyed by StatesEnum names, the same strings OnStateChange compares
        /// RegistrationState.Value against. The matching HTML text fills the Information box, and a
        /// state with no entry hides the box.
        /// </summary>
        public readonly Dictionary<string, string> InformationDictionary = new Dictionary<string, string> {
            { StatesEnum.ACT.ToString(), "pribeRel can only verify marriage certificates issued after <b>January 1930</b>.<br/><br/><a href='https://www.identity-help.example/marriagecertificate'>Help with marriage certificates.</a>"},
            { StatesEnum.NSW.ToString(), "pribeRel can only verify marriage certificates issued after <b>January 1914</b>.<br/><br/><a href='https://www.identity-help.example/marriagecertificate'>Help with marriage certificates.</a>"},
            { StatesEnum.NT.ToString(), "pribeRel can only verify marriage certificates issued after <b>January 1871</b>.<br/><br/><a href='https://www.identity-help.example/marriagecertificate'>Help with marriage certificates.</a>"},
            { StatesEnum.QLD.ToString(), "pribeRel can only verify marriage certificates issued after <b>03/09/1963</b>.<br/><br/><a href='https://www.identity-help.example/marriagecertificate'>Help with marriage certificates.</a>"},
            { StatesEnum.SA.ToString(), "pribeRel can only verify marriage certificates issued after <b>January 1999</b>.<br/><br/><a href='https://www.identity-help.example/marriagecertificate'>Help with marriage certificates.</a>"},
            { StatesEnum.TAS.ToString(), "pribeRel can only verify marriage certificates issued after <b>January 1970</b>.<br/><br/><a href='https://www.identity-help.example/marriagecertificate'>Help with marriage certificates.</a>"},
            { StatesEnum.VIC.ToString(), "pribeRel can only verify marriage certificates issued after <b>January 1992</b>.<br/><br/><a href='https://www.identity-help.example/marriagecertificate'>Help with marriage certificates.</a>"},
            { StatesEnum.WA.ToString(), "pribeRel can only verify marriage certificates issued after <b>January 1841</b>.<br/><br/><a href='https://www.identity-help.example/marriagecertificate'>Help with marriage certificates.</a>"}
        };

        /// <summary>
        /// Passes an empty input list to the base. The constructor assigns the full Inputs list
        /// only after every input exists.
        /// </summary>
        protected MarriageCertificateDocumentViewModel(INavigationMediator navigationMediator, NameChangeContext nameChangeContext) : base(navigationMediator, new List<IInput>())

        {
            // The screen bar is built from the Title property, so it shows the same text as the
            // title.
            ScreenBarTitle = new LabelControl(Title, CreateLocatorIdentifier("title"));
            RegistrationState = new StateInput("State", RegistrationStatePlaceholder, CreateLocatorIdentifier("state"), InputMetaData.State);
            ShowInputForm = new BooleanControl(false);
            // The summary shows the current and proposed names from nameChangeContext as HTML. It
            // is interpolated once here, so the text is fixed for the life of this view model.
            SummaryText = new TitledLabelControl("Your name is different", $"Your pribeRel name is<br/><b>{nameChangeContext.CurrentName}</b><br/>Your {nameChangeContext.LinkingDocumentName} name is<br/><b>{nameChangeContext.ProposedName}</b>", CreateLocatorIdentifier("summary"));
            // The information box starts hidden with empty text. OnStateChange fills it and shows
            // it once a state with an entry is selected.
            Information = new MessageBoxControl("", CreateLocatorIdentifier("infotext"), "Alert message", "Info alert") { Visible = false };
            FirstPersonListHeader = new LabelControl("First person listed", CreateLocatorIdentifier("firstpersonlisted"));
            // The lambda defers reading the state, so the input uses whatever state is selected
            // when it applies its rules, not the value at construction.
            GivenName = new MarriageCertificateGivenNameInput(GivenNamePlaceholder, CreateLocatorIdentifier("firstpersonlisted.givennames"), GivenNameMinChar, GivenNameMaxChar, () => RegistrationState.Value, InputMetaData.GivenName);
            FamilyName = new MarriageCertificateFamilyNameInput(FamilyNamePlaceholder, CreateLocatorIdentifier("firstpersonlisted.familyname"), true, FamilyNameMinChar, FamilyNameMaxChar, () => RegistrationState.Value, InputMetaData.FamilyName);
            SecondPersonListHeader = new LabelControl("Second person listed", CreateLocatorIdentifier("secondpersonlisted"));
            // The second person's name inputs take only the state provider, with no explicit
            // length limits or mandatory flag here.
            GivenName2 = new MarriageCertificateSecondaryGivenNameInput(GivenNamePlaceholder, CreateLocatorIdentifier("secondpersonlisted.givennames2"), () => RegistrationState.Value);
            FamilyName2 = new MarriageCertificateSecondaryFamilyNameInput(FamilyNamePlaceholder, CreateLocatorIdentifier("secondpersonlisted.familyname2"), () => RegistrationState.Value);
            NameSelector = new MarriageCertificatePersonInput("On the marriage certificate I am", CreateLocatorIdentifier("nameselector"), InputMetaData.FirstOrSecondPerson);
            DateOfEvent = new MarriageDateInput("Date of event", DateOfEventPlaceholder, CreateLocatorIdentifier("dateofevent"), InputMetaData.DateOfEvent);
            // The registration number rules depend on the state, which is read through the lambda
            // and refreshed by StateChanged.
            RegistrationNumber = new MarriageCertificateRegistrationNumberInput(RegistrationNumberPlaceholder, CreateLocatorIdentifier("registrationnumber"), () => RegistrationState.Value, InputMetaData.RegistrationNumber);
            // The registration date reads both the state and the event date lazily, so its checks
            // follow later edits to either. It starts hidden until QLD is chosen.
            RegistrationDate = new MarriageCertificateRegistrationDateInput("Registration date", DateOfEventPlaceholder, CreateLocatorIdentifier("registrationdate"), () => RegistrationState.Value, () => DateOfEvent.GetDateTime(), InputMetaData.RegistrationDate) { Visible = false };
            ConsentProvided = new ConsentInput("I consent to have my marriage certificate verified with the state/territory office.", CreateLocatorIdentifier("consent"), false, InputMetaData.Consent);
            // This order is also the order ResetFormOnStateChange walks. RegistrationState is in
            // the list but is skipped there.
            Inputs = new List<IInput> { RegistrationState, GivenName, FamilyName, GivenName2, FamilyName2, NameSelector, RegistrationNumber, RegistrationDate, DateOfEvent, ConsentProvided };

            // Subscribed last, after every input exists, because the handler touches all of them.
            RegistrationState.PropertyChanged += StatePropertyChangeListener;
        }

        /// <summary>
        /// Reacts only to changes of the Value property. Other property notifications from the
        /// state input are ignored.
        /// </summary>
        private void StatePropertyChangeListener(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Value")
            {
                OnStateChange(RegistrationState.Value);
            }
        }

        private void OnStateChange(string selectedState)
        {
            // Exact string match on the QLD name. Every other state, and no selection, hides the
            // registration date.
            var isDateVisibile = selectedState == StatesEnum.QLD.ToString();
            RegistrationDate.Visible = isDateVisibile;
            // A hidden date is cleared and its validation messages are dropped. This keeps a value
            // or error from an earlier QLD selection from lingering after the state changes.
            if (!RegistrationDate.Visible)
            {
                RegistrationDate.Value = null;
                RegistrationDate.ValidationState.Clear();
            }

            // Null is checked before the lookup because Dictionary.TryGetValue throws
            // ArgumentNullException on a null key. For example, clearing the selection lands in
            // the else branch and hides the box.
            if (selectedState != null && InformationDictionary.TryGetValue(selectedState, out var informationText))
            {
                Information.Label = informationText;
                Information.Visible = true;
            }
            else
            {
                Information.Label = "";
                Information.Visible = false;
            }
            // The form shows for any non-blank selection, even a state with no information text,
            // and hides for null, empty or whitespace.
            ShowInputForm.Visible = string.IsNullOrWhiteSpace(@selectedState) == false;

            // Name, number and date inputs rebuild their rules for the new state before their
            // values are cleared below.
            FamilyName.SetupConstraints();
            GivenName.SetupConstraints();
            FamilyName2.SetupConstraints();
            GivenName2.SetupConstraints();
            RegistrationNumber.StateChanged();
            RegistrationDate.StateChanged();
            // The reset runs last, so values entered under the previous state never carry over.
            ResetFormOnStateChange();
        }

        /// <summary>
        /// Clears every input except the state selector. Resetting the selector would throw away
        /// the selection that triggered this handler.
        /// </summary>
        private void ResetFormOnStateChange()
        {
            foreach (var currentInput in Inputs)
            {
                if (currentInput != RegistrationState)
                {
                    currentInput.ResetValue();
                }
            }
        }

        /// <summary>
        /// A full reset goes through the inherited ResetForm, not the state-change reset.
        /// </summary>
        public override void Reset()
        {
            ResetForm();
        }

        /// <summary>
        /// A rejected submit clears only consent. The entered certificate details are kept, but the
        /// user must consent again.
        /// </summary>
        public override void OnFailedSubmissionAttempt()
        {
            ConsentProvided.ResetValue();
        }

    }
}
