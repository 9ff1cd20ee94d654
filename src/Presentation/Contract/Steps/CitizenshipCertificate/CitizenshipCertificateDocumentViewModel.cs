/*
 * Base form for entering citizenship certificate details: it creates document ID, acquisition
 * date, name, birth date and consent inputs and lists them in Inputs, along with title and screen
 * bar labels. Subclasses add their own buttons. After a failed submission only the consent input
 * is reset.
 */
using System.Collections.Generic;
using pribeRel.Presentation.Contract.Controls;
using pribeRel.Presentation.Contract.Inputs;

namespace pribeRel.Presentation.Contract.Steps.CitizenshipCertificate
{
    public abstract class CitizenshipCertificateDocumentViewModel : FormViewModel
    {
        /// <summary>
        /// Public so subclasses can reuse it; the manual subclass uses it as its submit button
        /// label.
        /// </summary>
        public const string NextButtonLabel = "Submit";
        private const string TitleLabel = "Citizenship certificate";
        private const string ScreenBarLabel = "";

        private const string DocumentIdLabel = "Document ID";
        private const string AcquisitionDateLabel = "Date of citizenship";
        private const string GivenNameLabel = "Given name/s";
        private const string FamilyNameLabel = "Family name";
        private const string DateOfBirthLabel = "Date of birth";
        private const string ConsentDescrLabel = "I consent to have my citizenship certificate details verified with the Department of Home Affairs.";

        public LabelControl Title { get; }
        public LabelControl ScreenBar { get; }

        protected override string StepName => "document.citizenshipcertificate";

        public CitizenshipCertificateDocumentIdInput DocumentId { get; } 
        public CitizenshipCertificateAcquisitionDateInput AcquisitionDate { get; }
        public CitizenshipCertificateGivenNameInput GivenName { get; }
        public CitizenshipCertificateFamilyNameInput FamilyName { get; }
        public BirthDateInput DateOfBirth { get; }
        public ConsentInput ConsentProvided { get; }
        
        public CitizenshipCertificateDocumentViewModel(INavigationMediator navigationMediator) : base(navigationMediator)
        {
            Title = new LabelControl(TitleLabel, CreateLocatorIdentifier("title"));
            ScreenBar = new LabelControl(ScreenBarLabel, CreateLocatorIdentifier("title"));
            DocumentId = new CitizenshipCertificateDocumentIdInput(DocumentIdLabel, CreateLocatorIdentifier("documentid"));
            // The lambda reads DateOfBirth only when invoked, so it can be built before
            // DateOfBirth is assigned below; a call during AcquisitionDate's own construction
            // would find DateOfBirth still null. Each later call reads the birth date input at
            // that moment.
            AcquisitionDate = new CitizenshipCertificateAcquisitionDateInput(AcquisitionDateLabel, CreateLocatorIdentifier("dateofcitizenship"), () => DateOfBirth.GetDateTime(), InputMetaData.AcquisitionDate, "This field is invalid");
            GivenName = new CitizenshipCertificateGivenNameInput(GivenNameLabel, CreateLocatorIdentifier("givennames"), false, 0, 100, InputMetaData.GivenName);
            FamilyName = new CitizenshipCertificateFamilyNameInput(FamilyNameLabel, CreateLocatorIdentifier("familyname"), true, 1, 100, InputMetaData.FamilyName);
            DateOfBirth = new BirthDateInput(DateOfBirthLabel, CreateLocatorIdentifier("dateofbirth"), InputMetaData.DateOfBirth, 13, 100);
            ConsentProvided = new ConsentInput(ConsentDescrLabel, CreateLocatorIdentifier("consent"), false, InputMetaData.Consent);

            // The list holds the same instances as the properties above, in this order.
            Inputs = new List<IInput> { DocumentId, AcquisitionDate, GivenName, FamilyName, DateOfBirth, ConsentProvided };
        }


        /// <summary>
        /// Replaces the base handling without calling it: only ConsentProvided is reset, so consent
        /// must be given again after a failed attempt, while this method leaves the other inputs
        /// untouched.
        /// </summary>
        public override void OnFailedSubmissionAttempt()
        {
            ConsentProvided.ResetValue();
        }
    }
}
