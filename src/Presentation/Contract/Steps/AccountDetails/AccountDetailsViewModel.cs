/*
 * Builds the My Identity screen from the signed-in identity: an email section, an identity details
 * section with given name, family name, date of birth and identity strength, and a list of
 * documents whose start actions are bound to the step. The email item and its footer depend on
 * whether the application has the UpdateEmail capability and whether the current identity has an
 * EmailIdentityVariation. The copy constructor rebuilds only the email section and reuses the
 * other labels, documents and sections of an existing instance. Update rewrites label values in
 * place, so a copy and its source that share label objects both show the new values.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Business.Contract.Common.Session;
using pribeRel.Presentation.Contract.Controls;
using pribeRel.Presentation.Contract.Steps.Dashboard;
using pribeRel.Presentation.Contract.Steps.Dashboard.Document;
using static pribeRel.Presentation.Contract.Steps.Dashboard.DashboardViewModel;

namespace pribeRel.Presentation.Contract.Steps.AccountDetails
{
    public class AccountDetailsViewModel : ApplicationViewModelBase
    {
        private const string FirstSectionHeading = "pribeRel email";
        private const string IdentityDetailsSection = "Identity details";

        public readonly StepSectionLabelItem EmailLabel;
        public readonly StepSectionLabelItem GivenNameLabel;
        public readonly StepSectionLabelItem FamilyNameLabel;
        public readonly StepSectionLabelItem DateOfBirthLabel;
        public readonly StepSectionLabelItem AuthStrengthLabel;

        /// <summary>
        /// Public, mutable default footer text; the main constructor overwrites it with an HTML
        /// help text when email can't be changed in the app.
        /// </summary>
        public string FirstSectionFooter = "This email is your pribeRel. Use it to login online.";

        /// <summary>
        /// Source of the email, names and date of birth; the copy constructor takes it from the
        /// original instead of receiving a session.
        /// </summary>
        protected ISession Session;

        public override bool IsValid() => true;

        public override void Reset()
        {
        }

        public override string ScreenName => "My Identity screen";
        protected override string StepName => "myidentity";

        public IEnumerable<StepSection> AccountDetailsSectionList { get; private set; }
        /// <summary>
        /// Kept alongside the strength label so callers can read the raw value; Update replaces
        /// both together.
        /// </summary>
        public IdentityProofingInformation AuthStrengthType { get; private set; } 
        /// <summary>
        /// Holds only the non-facial-verification documents, each with StartDocument already set by
        /// InitialiseDocumentSteps.
        /// </summary>
        public IEnumerable<IDocument> Documents { get; } 
        public LabelControl ScreenBar { get; }
        public IconButtonControl BackButton { get; }

        public AccountDetailsViewModel(INavigationMediator navigationMediator, 
                                       IAccountDetailsStep step, 
                                       ISession session, 
                                       IdentityProofingInformation authStrengthType, 
                                       ProcessState processState, 
                                       IEnumerable<IDocument> documents,
                                       bool showCrossForBack,
                                       IApplication application)
            : base(navigationMediator)
        {
            ScreenBar = new LabelControl("My identity", CreateLocatorIdentifier("title"));

            // showCrossForBack picks the dismiss icon instead of the back arrow; both variants
            // call step.OnDashboard and carry the same accessibility texts.
            if(showCrossForBack)
                BackButton = new IconButtonControl(navigationMediator, step.OnDashboard, ButtonIconType.DismissIcon, CreateLocatorIdentifier("back"), "Close", "Closes screen");
            else
                BackButton = new IconButtonControl(navigationMediator, step.OnDashboard, ButtonIconType.BackIcon, CreateLocatorIdentifier("back"), "Close", "Closes screen");

            var capabilities = application.Capabilities;
            Session = session;

            // Plain-text footer by default; the no-variation branch below replaces it with an HTML
            // footer.
            StepSectionFooter emailSectionFooter = new ChangeEmailStepSectionFooter(FirstSectionFooter, CreateLocatorIdentifier("priberelemail.email"), false);

            // Three cases: without UpdateEmail the email is a plain label; with it and an email
            // variation, an actionable label with variationAvailable true; with it but no
            // variation, an actionable label with false plus an HTML help footer.
            if (capabilities.Contains(Capability.UpdateEmail))
            {
                // The variation check reads application.CurrentSession, while the email text
                // itself is read from the session parameter.
                if (application.CurrentSession.AuthenticatedContext.Current.PribeRelentity.Variations.Any(x => x is EmailIdentityVariation))
                {
                    EmailLabel = new ChangeEmailStepSectionActionableLabelItem(
                                     Session.AuthenticatedContext.Current.PribeRelentity.EmailAddress,
                                     StepSectionLabelLayout.Vertical,
                                     CreateLocatorIdentifier("priberelemail.email"),
                                     step.OnUpdateEmail,
                                     navigationMediator,
                                     true);
                }
                else
                {
                    EmailLabel = new ChangeEmailStepSectionActionableLabelItem(
                                     Session.AuthenticatedContext.Current.PribeRelentity.EmailAddress,
                                     StepSectionLabelLayout.Vertical,
                                     CreateLocatorIdentifier("priberelemail.email"),
                                     step.OnUpdateEmail,
                                     navigationMediator,
                                     false);

                    // Also overwrites the public field, so anyone reading FirstSectionFooter
                    // afterwards sees this HTML text rather than the default.
                    FirstSectionFooter = "Get help to <a href='https://www.identity-portal.example/changemyemail'>update your email</a>.";
                    emailSectionFooter = new ChangeEmailStepSectionFooter(FirstSectionFooter, CreateLocatorIdentifier("priberelemail.email"), true);
                }
            }
            else
            {
                EmailLabel = new ChangeEmailStepSectionLabelItem(Session.AuthenticatedContext.Current.PribeRelentity.EmailAddress,
                                                                 StepSectionLabelLayout.Vertical,
                                                                 CreateLocatorIdentifier("priberelemail.email"));
            }

            GivenNameLabel = new IdentityGivenNameStepSectionLabelItem(Session.AuthenticatedContext.Current.PribeRelentity.FirstName,
                                                                       StepSectionLabelLayout.Vertical,
                                                                       CreateLocatorIdentifier("identitydetails.givennames"));
            FamilyNameLabel = new IdentityFamilyNameStepSectionLabelItem(Session.AuthenticatedContext.Current.PribeRelentity.LastName, 
                                                                         StepSectionLabelLayout.Vertical,
                                                                         CreateLocatorIdentifier("identitydetails.familyname"));

            StepSection emailSection, identityDetailsSection;

            // Formatted with the date-of-birth format; Update uses the same format, so the text
            // looks the same after an update.
            var dob = Session.AuthenticatedContext.Current.PribeRelentity.DateOfBirth;
            DateOfBirthLabel = new IdentityDOBStepSectionLabelItem(dob.ToString(DateFormat.DateOfBirth.GetFormat()),
                                                                   StepSectionLabelLayout.Vertical,
                                                                   CreateLocatorIdentifier("identitydetails.dateofbirth"));
            // The label text comes from GetIdentityStrengthHeader, so it shows the strength only
            // when processState is Success.
            AuthStrengthLabel = new IdentityStrengthStepSectionLabelItem(GetIdentityStrengthHeader(authStrengthType, processState),
                                                                         StepSectionLabelLayout.Vertical,
                                                                         CreateLocatorIdentifier("identitydetails.identitystrength"));
            AuthStrengthType = authStrengthType;
            // Filters and binds the documents once here; the copy constructor reuses the resulting
            // list without rebinding.
            Documents = InitialiseDocumentSteps(step, documents);

            // The email section has to be first in the list, because the copy constructor replaces
            // element 0 and keeps the rest.
            emailSection = new ChangeEmailStepSectionHeader
            {
                Header = new StepSectionHeader(FirstSectionHeading, CreateLocatorIdentifier("priberelemail")),
                ItemList = new StepSectionLabelItem[] { EmailLabel },
                Footer = emailSectionFooter
            };

            identityDetailsSection = new IdentityDetailsStepSectionHeader
            {
                Header = new StepSectionHeader(IdentityDetailsSection, CreateLocatorIdentifier("identitydetails")),
                ItemList = new StepSectionLabelItem[] { GivenNameLabel, FamilyNameLabel, DateOfBirthLabel,
                 AuthStrengthLabel},
            };

            // Order is email section, then identity details section.
            AccountDetailsSectionList = new List<StepSection>() { emailSection, identityDetailsSection };
        }

        /// <summary>
        /// Rebuilds the email label and footer against the current capabilities and identity, while
        /// taking the back button, documents, the other four labels and the strength value from
        /// copy; the same label objects are shared, not duplicated.
        /// </summary>
        public AccountDetailsViewModel(AccountDetailsViewModel copy, IAccountDetailsStep step, IApplication application) : base(copy.NavigationMediator)
        {
            ScreenBar = copy.ScreenBar;
            BackButton = copy.BackButton;
            Documents = copy.Documents;
            GivenNameLabel = copy.GivenNameLabel;
            FamilyNameLabel = copy.FamilyNameLabel;
            DateOfBirthLabel = copy.DateOfBirthLabel;
            AuthStrengthLabel = copy.AuthStrengthLabel;
            AuthStrengthType = copy.AuthStrengthType;


            var capabilities = application.Capabilities;
            // Taken from copy, so the email text below comes from the original's session.
            Session = copy.Session;

            // FirstSectionFooter here is still the field's initial text, because this constructor
            // never reads it from copy.
            StepSectionFooter emailSectionFooter = new ChangeEmailStepSectionFooter(FirstSectionFooter, CreateLocatorIdentifier("priberelemail.email"), false);

            if (capabilities.Contains(Capability.UpdateEmail))
            {
                if (application.CurrentSession.AuthenticatedContext.Current.PribeRelentity.Variations.Any(x => x is EmailIdentityVariation))
                {
                    EmailLabel = new ChangeEmailStepSectionActionableLabelItem(
                                     Session.AuthenticatedContext.Current.PribeRelentity.EmailAddress,
                                     StepSectionLabelLayout.Vertical,
                                     CreateLocatorIdentifier("priberelemail.email"),
                                     step.OnUpdateEmail,
                                     NavigationMediator,
                                     true);
                }
                else
                {
                    EmailLabel = new ChangeEmailStepSectionActionableLabelItem(
                                     Session.AuthenticatedContext.Current.PribeRelentity.EmailAddress,
                                     StepSectionLabelLayout.Vertical,
                                     CreateLocatorIdentifier("priberelemail.email"),
                                     step.OnUpdateEmail,
                                     NavigationMediator,
                                     false);

                    // This footer text differs from the one the main constructor writes in the
                    // same case.
                    FirstSectionFooter = "Find out how to unlock <a href='https://www.identity-portal.example/changemyemail'>update email</a>.";
                    emailSectionFooter = new ChangeEmailStepSectionFooter(FirstSectionFooter, CreateLocatorIdentifier("priberelemail.email"), true);
                }
            }
            else
            {
                EmailLabel = new ChangeEmailStepSectionLabelItem(Session.AuthenticatedContext.Current.PribeRelentity.EmailAddress,
                                                                 StepSectionLabelLayout.Vertical,
                                                                 CreateLocatorIdentifier("priberelemail.email"));
            }


            StepSection emailSection;
            emailSection = new ChangeEmailStepSectionHeader
            {
                Header = new StepSectionHeader(FirstSectionHeading, CreateLocatorIdentifier("priberelemail")),
                ItemList = new StepSectionLabelItem[] { EmailLabel },
                Footer = emailSectionFooter
            };

            // Puts the new email section first and appends copy's sections after its first; with
            // the two sections from the main constructor this gives the new email section plus the
            // original identity details section. Union also drops duplicates by StepSection
            // equality and is evaluated lazily, so it re-enumerates copy's list on each pass.
            AccountDetailsSectionList = new[] { emailSection }.Union(copy.AccountDetailsSectionList.Skip(1));
        }

        /// <summary>
        /// Writes new values into the existing label objects instead of creating new ones, so the
        /// sections, and any copy sharing these labels, show the change. The email footer,
        /// Documents and Session are left as they were.
        /// </summary>
        public void Update(string firstName, string familyName, 
                           DateTime dateOfBirth, string email,
                           IdentityProofingInformation authStrengthType, 
                           ProcessState processState)
        {
            GivenNameLabel.LabelValue.Value = firstName;
            FamilyNameLabel.LabelValue.Value = familyName;
            DateOfBirthLabel.LabelValue.Value = dateOfBirth.ToString(DateFormat.DateOfBirth.GetFormat());
            EmailLabel.LabelValue.Value = email;
            AuthStrengthType = authStrengthType;
            AuthStrengthLabel.LabelValue.Value = GetIdentityStrengthHeader(authStrengthType, processState);
        }

        // Each document opens its flow as on the dashboard, where the facial verification is offered apart from the documents.
        private static IEnumerable<IDocument> InitialiseDocumentSteps(IAccountDetailsStep step, IEnumerable<IDocument> documents)
        {
            // Facial verification entries are dropped; ToList fixes the filtered set so the
            // returned objects are exactly the ones given a StartDocument, even if documents is a
            // lazy sequence.
            var listed = documents.Where(doc => !(doc is FacialVerificationOption)).ToList();
            foreach (var document in listed)
            {
                // Changes the caller's document objects themselves, replacing any StartDocument
                // set earlier; a document type outside these eight gets null.
                document.StartDocument = document switch
                {
                    BirthCertificateDocument _ => CreateDocumentHandler(step.OnBirthCertificate),
                    DriverLicenceDocument _ => CreateDocumentHandler(step.OnDriverLicence),
                    MedicareDocument _ => CreateDocumentHandler(step.OnMedicare),
                    LinkingProcessDocument _ => CreateDocumentHandler(step.OnLinking),
                    AustralianVisaDocument _ => CreateDocumentHandler(step.OnAustralianVisa),
                    ImmiCardDocument _ => CreateDocumentHandler(step.OnImmiCard),
                    CitizenshipCertificateDocument _ => CreateDocumentHandler(step.OnCitizenshipCertificate),
                    PassportDocument _ => CreateDocumentHandler(step.OnPassport),
                    _ => null
                };
            }

            return listed;
        }

        /// <summary>
        /// Maps process state to the strength text: Success gives the string form of
        /// identityStrength, Locked gives "Locked", and every other state gives "Unable to verify".
        /// </summary>
        private static string GetIdentityStrengthHeader(IdentityProofingInformation identityStrength, ProcessState processState)
        {
            switch (processState)
            {
                case ProcessState.Success:
                    return $"{identityStrength}";
                case ProcessState.Locked:
                    return "Locked";
                default:
                    return "Unable to verify";
            }
        }
    }
}
