/*
 * Runs the birth certificate entry form, where picking a state drives the rest. When the State
 * input's value changes, the handler shows or hides the registration date, makes given names
 * mandatory or optional, and sets a per-state info banner. It then has the name, registration
 * number and registration date inputs recompute their state-dependent rules and clears every other
 * input. Those inputs read the current state through lambdas instead of holding a copy, so they
 * see the latest selection. The buttons hand control to the step's callbacks, and a failed
 * submission clears only the consent box.
 */
using System.Collections.Generic;
using System.ComponentModel;
using pribeRel.Presentation.Contract.Controls;
using pribeRel.Presentation.Contract.Inputs;

namespace pribeRel.Presentation.Contract.Steps.BirthCertificate
{
    public class BirthCertificateDocumentViewModel : FormViewModel
    {
        public override string ScreenName => "Birth certificate input form screen";

        public const string Title = "Birth certificate";
        protected override string StepName { get; } = "document.birthcertificate";
        public const string NextButtonLabel = "Submit";
        private readonly string BirthCertificateLink = "https://www.identity-app.example/birthcertificate";
        /// <summary>
        /// Starts hidden and becomes visible once any non-blank state is selected.
        /// </summary>
        public BooleanControl ShowInputForm;
        /// <summary>
        /// Expression-bodied, so a new dictionary is built on every access. Its keys are StatesEnum
        /// names as strings, matched against State.Value in OnStateChange.
        /// </summary>
        private Dictionary<string, string> InformationDictionary => new Dictionary<string, string>()
        {
            { StatesEnum.ACT.ToString(), $"pribeRel can only verify birth certificates issued <b>after January 1930.</b><br/><br/><a href=\"{BirthCertificateLink}\">Help with birth certificates.</a>" },
            { StatesEnum.NSW.ToString(), $"pribeRel can only verify birth certificates issued <b>after January 1914.</b><br/><br/><a href=\"{BirthCertificateLink}\">Help with birth certificates.</a>" },
            { StatesEnum.NT.ToString(), $"pribeRel can only verify birth certificates issued <b>after January 1901.</b><br/><br/><a href=\"{BirthCertificateLink}\">Help with birth certificates.</a>" },
            { StatesEnum.QLD.ToString(), $"pribeRel can only verify birth certificates issued <b>after January 1941.</b><br/><br/><a href=\"{BirthCertificateLink}\">Help with birth certificates.</a>" },
            { StatesEnum.SA.ToString(), $"pribeRel can only verify birth certificates issued <b>after January 1944.</b><br/><br/><a href=\"{BirthCertificateLink}\">Help with birth certificates.</a>" },
            { StatesEnum.TAS.ToString(), $"pribeRel can only verify birth certificates issued <b>after January 1970.</b><br/><br/><a href=\"{BirthCertificateLink}\">Help with birth certificates.</a>" },
            { StatesEnum.VIC.ToString(), $"pribeRel can only verify birth certificates issued <b>after January 1929.</b><br/><br/><a href=\"{BirthCertificateLink}\">Help with birth certificates.</a>" },
            { StatesEnum.WA.ToString(), $"pribeRel can only verify birth certificates issued <b>after January 1901.</b><br/><br/><a href=\"{BirthCertificateLink}\">Help with birth certificates.</a>" }
        };


        public LabelControl ScreenBar { get; }
        public MessageBoxControl PageBanner { get; }

        public StateInput State { get; }
        public BirthCertificateNameInput GivenName { get; }
        public BirthCertificateNameInput FamilyName { get; }
        public BirthDateInput DateOfBirth { get; }
        public ConsentInput ConsentProvided { get; }
        public BirthCertificateRegistrationNumberInput RegistrationNumber { get; }
        public RegistrationDateInput RegistrationDate { get; }

        public LabelledButtonControl SubmitButton { get; }
        public IconButtonControl PreviousButton { get; }
        public LabelledLinkButtonControl HelpButton { get; }

        public BirthCertificateDocumentViewModel(INavigationMediator navigationMediator, ICaptureBirthCertificateDetailsStep step) : base(
            navigationMediator)
        {
            ScreenBar = new LabelControl(Title, CreateLocatorIdentifier("title"));

            State = new StateInput("State", "Select state", CreateLocatorIdentifier("state"), InputMetaData.State);


            // The lambda returns the state selected at call time, so the input applies
            // state-specific rules after the user changes state.
            GivenName = new BirthCertificateNameInput("Given name/s", CreateLocatorIdentifier("givennames"), 
                false,
                0,
                60, () => State.Value, InputMetaData.GivenName);
            FamilyName = new BirthCertificateNameInput("Family name", "Enter family name", CreateLocatorIdentifier("familyname"), 
                true,
                1, 
                50, 
                () => State.Value,
                InputMetaData.FamilyName);
            RegistrationNumber = new BirthCertificateRegistrationNumberInput("Registration number", "Enter registration number",
                CreateLocatorIdentifier("registrationnumber"), () => State.Value,
                InputMetaData.RegistrationNumber);

            // DateOfBirth is read inside the lambda when it runs, so the lambda finds the input
            // assigned further down the constructor. Hidden until QLD or TAS is chosen.
            RegistrationDate = new RegistrationDateInput("Registration date", "Enter registration date",
                CreateLocatorIdentifier("registrationdate"),
                () => State.Value,
                () => DateOfBirth.GetDateTime(),
                InputMetaData.RegistrationDate, "Must be on or after date of birth") { Visible = false };

            // Empty and hidden until a state with an entry in InformationDictionary is chosen.
            PageBanner = new MessageBoxControl("",
                CreateLocatorIdentifier("infotext"),
                "Opens " + CommonLinks.LinkWithoutProtocol(BirthCertificateLink) + " in browser",
                "Info alert") { Visible = false };

            DateOfBirth = new BirthDateInput("Date of birth", "Select date of birth", CreateLocatorIdentifier("dateofbirth"), InputMetaData.DateOfBirth, 13, 100);
            ConsentProvided = new ConsentInput("I consent to have my birth certificate verified with the state/territory office.",
                CreateLocatorIdentifier("consent"), false, InputMetaData.Consent);
            ShowInputForm = new BooleanControl(false);

            // ResetFormOnStateChange walks the inputs in this order and skips State.
            Inputs = new List<IInput>
            {
                State,
                GivenName,
                FamilyName,
                DateOfBirth,
                RegistrationNumber,
                RegistrationDate,
                ConsentProvided
            };

            // Subscribed after Inputs is built, because the handler resets every listed input.
            State.PropertyChanged += StatePropertyChangeListener;

            SubmitButton = new LabelledButtonControl(navigationMediator,
                step.OnSubmit,
                NextButtonLabel,
                CreateLocatorIdentifier("submit"),
                "Verifies birth certificate details");

            PreviousButton = new IconButtonControl(navigationMediator,
                step.OnBack,
                ButtonIconType.BackIcon,
                CreateLocatorIdentifier("back"),
                "back",
                "Returns back");

            HelpButton = new LabelledLinkButtonControl(navigationMediator, step.OnBrowseClicked, "Help",
                CreateLocatorIdentifier("help.link"),
                "Opens " + CommonLinks.LinkWithoutProtocol("https://www.identity-app.example/birthcertificate") +" in browser");
        }

        /// <summary>
        /// Only Value changes trigger the rework; other property notifications from State are
        /// ignored.
        /// </summary>
        private void StatePropertyChangeListener(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(State.Value))
            {
                OnStateChange(State.Value);
            }
        }

        private void OnStateChange(string selectedState)
        {
            // Example: "QLD" or "TAS" shows the registration date and makes given names mandatory;
            // "NSW" hides the date and makes given names optional.
            bool includeDates =
                selectedState == StatesEnum.QLD.ToString() ||
                selectedState == StatesEnum.TAS.ToString();
            RegistrationDate.Visible = includeDates;
            GivenName.IsMandatory = includeDates;
            GivenName.Placeholder = "Enter given name/s";
            if (!RegistrationDate.Visible)
            {
                //Clear value as the date picker will not have a value associated with it.
                //We want to ensure that any old values do not show up.
                RegistrationDate.Value = null;
                // The validation state is cleared too, so errors from the hidden field do not
                // linger.
                RegistrationDate.ValidationState.Clear();
            }

            ShowInputForm.Visible = !string.IsNullOrWhiteSpace(selectedState);

            // The null check comes first because Dictionary.TryGetValue throws on a null key. A
            // null or unmapped state empties and hides the banner.
            if (selectedState != null && InformationDictionary.TryGetValue(selectedState, out string stateInformation))
            {
                PageBanner.Label = stateInformation;
                PageBanner.Visible = true;
            }
            else
            {
                PageBanner.Label = "";
                PageBanner.Visible = false;
            }

            // Runs after the visibility and mandatory flags above are set, so each input
            // recomputes against the new state.
            FamilyName.SetupConstraints();
            GivenName.SetupConstraints();
            RegistrationNumber.StateChanged();
            RegistrationDate.StateChanged();
            // Every value entered under the old state is discarded, including the consent tick.
            ResetFormOnStateChange();
        }

        private void ResetFormOnStateChange()
        {
            foreach (var input in Inputs)
            {
                // Don't reset the state value the user just selected.
                if (input != State)
                {
                    input.ResetValue();
                }
            }
        }

        /// <summary>
        /// Uses the base ResetForm rather than ResetFormOnStateChange.
        /// </summary>
        public override void Reset()
        {
            ResetForm();
        }

        /// <summary>
        /// Only consent is cleared, so the user must consent again before each retry while the
        /// other fields keep their values.
        /// </summary>
        public override void OnFailedSubmissionAttempt()
        {
            ConsentProvided.ResetValue();
        }
    }
}
