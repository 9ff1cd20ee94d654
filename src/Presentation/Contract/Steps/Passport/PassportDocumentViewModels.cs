/*
 * Base for the passport document screens. It holds six inputs, built either fresh or from another
 * passport view model, and exposes them through typed getters that look them up by InputMetaData.
 * Both constructors add the same review banner and title bar. The copy path also carries over
 * messages and uses the same navigation mediator. A failed submit resets only consent.
 */
using System.Collections.Generic;
using pribeRel.Presentation.Contract.Controls;
using pribeRel.Presentation.Contract.Inputs;
using pribeRel.Presentation.Contract.Steps.HelpOverlay;

namespace pribeRel.Presentation.Contract.Steps.Passport
{
    public abstract class PassportDocumentViewModel : DocumentViewModel
    {
        public override string Title => "Australian passport";

        protected override string StepName => "document.australianpassport";

        public LabelControl ScreenBar { get; }

        public MessageBoxControl PageBanner { get; }

        /// <summary>
        /// Each getter searches Inputs by metadata tag on every call, and the copy constructor
        /// reads its source values through these getters.
        /// </summary>
        public PassportNameInput GivenName => GetInput<PassportNameInput>(InputMetaData.GivenName);

        public PassportNameInput FamilyName => GetInput<PassportNameInput>(InputMetaData.FamilyName);
        
        /// <summary>
        /// PassportNumber is found under the PassportDocumentNumber tag.
        /// </summary>
        public PassportDocumentNumberInput PassportNumber => GetInput<PassportDocumentNumberInput>(InputMetaData.PassportDocumentNumber);

        public GenderInput Gender => GetInput<GenderInput>(InputMetaData.Gender);

        public BirthDateInput DateOfBirth => GetInput<BirthDateInput>(InputMetaData.DateOfBirth);

        public ConsentInput ConsentProvided => GetInput<ConsentInput>(InputMetaData.Consent);        

        protected PassportDocumentViewModel(INavigationMediator navigationMediator) : base(navigationMediator)
        {
            ScreenBar = new LabelControl(Title, CreateLocatorIdentifier("title"));

            // Each input carries the InputMetaData tag that its getter looks up, so a tag changed
            // here must also change in the matching getter.
            Inputs = new List<IInput>
            {
                new PassportDocumentNumberInput("Document number", CreateLocatorIdentifier("documentnumber"), InputMetaData.PassportDocumentNumber),
                new PassportGivenNameInput(CreateLocatorIdentifier("givennames"), false, 0, 31, InputMetaData.GivenName),
                new PassportFamilyNameInput(CreateLocatorIdentifier("familyname"), true, 1, 31, InputMetaData.FamilyName),
                new BirthDateInput("Date of birth", CreateLocatorIdentifier("dateofbirth"), InputMetaData.DateOfBirth, 13, 100),
                new GenderInput("Sex", CreateLocatorIdentifier("sex"), true, InputMetaData.Gender),
                new ConsentInput("I consent to have my passport verified with the Australian Passport Office.", CreateLocatorIdentifier("consent"), false, InputMetaData.Consent)
            };

            // The banner text contains HTML tags for bold text and a line break.
            PageBanner = new MessageBoxControl("<strong>Review & submit</strong><br/>Ensure your details are correct", CreateLocatorIdentifier("infotext"), "Alert message", "Info alert");
        }

        /// <summary>
        /// Builds a new input object from each of copy's inputs through that input type's
        /// constructor, giving it this instance's locator; the new list follows the order of the
        /// fresh constructor.
        /// </summary>
        protected PassportDocumentViewModel(PassportDocumentViewModel copy) : base(copy.NavigationMediator)
        {
            ScreenBar = new LabelControl(Title, CreateLocatorIdentifier("title"));

            Inputs = new List<IInput>
            {
                new PassportDocumentNumberInput(copy.PassportNumber, CreateLocatorIdentifier("documentnumber")),
                new PassportGivenNameInput(copy.GivenName, CreateLocatorIdentifier("givennames")),
                new PassportFamilyNameInput(copy.FamilyName, CreateLocatorIdentifier("familyname")),
                new BirthDateInput(copy.DateOfBirth, CreateLocatorIdentifier("dateofbirth")),
                new GenderInput(copy.Gender, CreateLocatorIdentifier("sex")),
                new ConsentInput(copy.ConsentProvided, CreateLocatorIdentifier("consent"))
            };
            // Appends copy's messages in order to the Messages collection this instance already
            // holds.
            foreach (var message in copy.Messages)
            {
                Messages.Add(message);
            }

            PageBanner = new MessageBoxControl("<strong>Review & submit</strong><br/>Ensure your details are correct", CreateLocatorIdentifier("infotext"), "Alert message", "Info alert");
        }

        /// <summary>
        /// Just resets consent
        /// </summary>
        public override void OnFailedSubmissionAttempt()
        {
            // The other fields keep their entered values after a failed submit, so only consent
            // has to be given again before the next try.
            ConsentProvided.ResetValue();
        }
    }
}
