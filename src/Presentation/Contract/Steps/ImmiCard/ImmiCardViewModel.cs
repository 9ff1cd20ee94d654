/*
 * Form view model for ImmiCard details. It builds the title labels and five inputs, each with a
 * label, a locator id from CreateLocatorIdentifier and its InputMetaData entry, then places the
 * inputs in the inherited Inputs list. A failed submission clears only the consent input, so the
 * other entered details stay in place.
 */
using System.Collections.Generic;
using pribeRel.Presentation.Contract.Inputs;
using pribeRel.Presentation.Contract.Controls;

namespace pribeRel.Presentation.Contract.Steps.ImmiCard
{
    public class ImmiCardViewModel : FormViewModel
    {
        /// <summary>
        /// Public so the manual-entry subclass can reuse it as the text of its submit button.
        /// </summary>
        public const string NextButtonLabel = "Submit";

        private const string _titleLabel = "ImmiCard";

        private const string _screenBarLabel = "";

        private const string _immiCardNumberLabel = "ImmiCard number";

        private const string _immiCardGivenNameLabel = "Given name/s";

        private const string _immiCardFamilyNameLabel = "Family name";

        private const string _immiCardDoBLabel = "Date of birth";

        private const string _immiCardConsentDescrLabel = "I consent to have my ImmiCard details verified with the "+
                                                        "Department of Home Affairs.";

        private const string _immiCardConsentErrorLabel = "";

        protected override string StepName => "document.immicard";

        public LabelControl Title { get; }
       
        public LabelControl ScreenBar { get; }

        public ImmiCardNumberInput ImmiCardNumber { get; }

        public ImmiCardGivenNameInput GivenName { get; }

        public ImmiCardFamilyNameInput FamilyName { get; }

        public BirthDateInput DateOfBirth { get; }

        public ConsentInput ConsentProvided { get; }

        public CheckboxControl ConsentProvidedSelect { get; }

        public LabelControl ConsentProvidedError { get; }

        public ImmiCardViewModel(INavigationMediator navigationMediator) : base(navigationMediator)
        {
            Title = new LabelControl(_titleLabel, CreateLocatorIdentifier("title"));

            ScreenBar = new LabelControl(_screenBarLabel, CreateLocatorIdentifier("title"));

            ImmiCardNumber = new ImmiCardNumberInput(_immiCardNumberLabel, CreateLocatorIdentifier("immicardnumber"), InputMetaData.ImmiCardNumber);

            // Given names are optional and may be empty (minimum 0). The family name is mandatory
            // and needs at least 1 character. Both are capped at 49 characters.
            GivenName = new ImmiCardGivenNameInput(_immiCardGivenNameLabel, CreateLocatorIdentifier("givennames"), mandatory: false, minimumLength: 0, maximumLength: 49, metaData: InputMetaData.GivenName);
            FamilyName = new ImmiCardFamilyNameInput(_immiCardFamilyNameLabel, CreateLocatorIdentifier("familyname"), mandatory: true, minimumLength: 1, maximumLength: 49, metaData: InputMetaData.FamilyName);

            DateOfBirth = new BirthDateInput(_immiCardDoBLabel, CreateLocatorIdentifier("dateofbirth"), InputMetaData.DateOfBirth);

            ConsentProvided = new ConsentInput(_immiCardConsentDescrLabel, CreateLocatorIdentifier("consent"), false, InputMetaData.Consent);

            // Only these five inputs join Inputs. The Title and ScreenBar labels are for display
            // only and stay out of the list.
            Inputs = new List<IInput> { ImmiCardNumber, GivenName, FamilyName, DateOfBirth, ConsentProvided };
        }

        /// <summary>
        /// After a rejected submit only consent is reset. The user keeps the typed details but has
        /// to give consent again before the next attempt.
        /// </summary>
        public override void OnFailedSubmissionAttempt()
        {
            ConsentProvided.ResetValue();
        }


    }
}
