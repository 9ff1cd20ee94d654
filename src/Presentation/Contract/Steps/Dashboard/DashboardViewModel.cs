/*
 * Builds the dashboard screen's state and wires each control to a DashboardStep callback: the
 * greeting, the identity-strength message and bar icon, the facial verification banner, the
 * documents accordion, the tutorial and what-next items, and the tab and help buttons. The
 * constructor first attaches a start handler to each document and then creates the controls. Next
 * it sets the identity values and builds the strength message. It then pushes the labels through
 * UpdateIdentity and finally assembles the single content section. Later UpdateIdentity calls
 * refresh the labels and the accordion state but do not rebuild Content, so the strength at
 * construction fixes which sections appear.
 */
namespace pribeRel.Presentation.Contract.Steps.Dashboard
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using About;
    using Controls;
    using ContentItems;
    using Document;

    public class DashboardViewModel : NotificationStepViewModel
    {
        private readonly HtmlLinkButtonControl _identityStrengthLinkButton;
        private IdentityProofingInformation _authenticationStrength;
        private string _firstName;
        private bool _isSystemIdentity;

        public override string ScreenName => string.Empty;

        /// <summary>
        /// Returns true unconditionally, so the dashboard never blocks on validation.
        /// </summary>
        public override bool IsValid()
        {
            return true;
        }

        protected override string StepName => "dashboard";
        public virtual string IdentityStrengthTitle =>
            AuthenticationStrength != IdentityProofingInformation.Unknown
                ? $"Your identity strength is <b><a href=\"{"priberel://identityStrength"}\">{AuthenticationStrength}</a></b>"
                : $"Your identity strength is {AuthenticationStrength.ToString().ToLower()}";
        public virtual string AccordionTitle => "Prove your identity";
        public virtual bool ShowHelp => false;
        /// <summary>
        /// Settings are offered only to a system identity; DefaultDashboardViewModel turns them off
        /// whatever the flag.
        /// </summary>
        public virtual bool AllowSettings => IsSystemIdentity;

        /// <summary>
        /// Virtual so a subclass can supply another header; by default it is the facial
        /// verification banner.
        /// </summary>
        public virtual StepSectionActionHeader StepSectionActionHeader => FacialVerificationBanner;

        public ResourceImageControl DashboardLogo { get; }
        /// <summary>
        /// A name longer than 40 characters gives an empty title, which UpdateIdentity uses to hide
        /// the greeting label. Example: "Sam" gives "Hi Sam!".
        /// </summary>
        public string GreetingTitle
        {
            get
            {
                if (this.FirstName.Length > 40)
                    return string.Empty;
                return $"Hi {this.FirstName}!";
            }
        }
        public LabelControl GreetingText { get; private set; }
        /// <summary>
        /// The protected setter lets DefaultDashboardViewModel replace the linked message with
        /// plain text.
        /// </summary>
        public virtual HtmlLabelLinkActionControl IdentityStrengthMessageText { get; protected set; }
        public ResourceImageControl IdentityStrengthBarIcon { get; }

        public StepSectionActionHeader FacialVerificationBanner { get; }

        public IEnumerable<StepSection> Content { get; private set; }
        public DashboardStepSectionAccordionItem DocumentsAccordion { get; }
        public IEnumerable<IDocument> Documents { get; private set; }
        public StepSectionActionItem HowToUseStepSectionItem { get; }
        public DoneWhatNowStepSectionLinkItem DoneWhatNowStepSectionItem { get; }

        public LabelledButtonControl AboutTabButton { get; }
        public LabelledButtonControl MyAccountTabButton { get; }
        public LabelledButtonControl SettingsTabButton { get; }
        public LabelledLinkButtonControl HelpButton { get; }

        /// <summary>
        /// The identity properties have private setters, so they change only through SetupIdentity
        /// and UpdateIdentity.
        /// </summary>
        public string FirstName
        {
            get => _firstName;
            private set => Set(() => FirstName, ref _firstName, value);
        }

        public bool IsSystemIdentity
        {
            get => _isSystemIdentity;
            private set => Set(() => IsSystemIdentity, ref _isSystemIdentity, value);
        }

        public IdentityProofingInformation AuthenticationStrength
        {
            get => _authenticationStrength;
            private set => Set(() => AuthenticationStrength, ref _authenticationStrength, value);
        }
        /// <summary>
        /// Holds the strength from the last SetupIdentity or UpdateIdentity call; UpdateIdentity
        /// compares against it to decide whether to reset the accordion.
        /// </summary>
        protected IdentityProofingInformation PreviousIdentityStrength { get; set; }

        public DashboardViewModel(INavigationMediator navigationMediator,
            DashboardStep step,
            string firstName,
            IEnumerable<IDocument> documents,
            IdentityProofingInformation identityStrength,
            bool hasSystemIdentity) : base(navigationMediator)
        {
            // Runs first, so every document has its StartDocument handler before the accordion and
            // Content are built from the same sequence.
            InitialiseDocumentSteps(step, documents);

            DashboardLogo = new ResourceImageControl(
                "DashboardLogo", CreateLocatorIdentifier("logo"), "pribeRel Logo");
            // The locator id includes the strength's identifier; for example, Basic gives the
            // suffix strengthbar.basic.
            IdentityStrengthBarIcon = new ResourceImageControl(
                ImageControlType.IdentityStrengthBar, CreateLocatorIdentifier($"strengthbar.{identityStrength.LocatorIdentifier}"), "Identity strength icon");
            FacialVerificationBanner = new FacialVerificationHeaderItem(navigationMediator, step.OnFacialVerification,
                "Verify your photo", CreateLocatorIdentifier("facialverification"), "Access more services by verifying your photo");

            // Facial verification appears as the banner rather than as a row, so it is filtered
            // out of the accordion's list.
            var documentsFiltered = documents.Where(doc => !(doc is FacialVerificationOption));
            // The accordion starts expanded unless the identity is already Strong.
            DocumentsAccordion = new DashboardStepSectionAccordionItem(AccordionTitle, identityStrength != IdentityProofingInformation.Strong, documentsFiltered, CreateLocatorIdentifier("proveyouridentity"));

            HowToUseStepSectionItem = new TutorialStepSectionActionItem(navigationMediator, step.OnShowTutorial,
                CreateLocatorIdentifier("tutorial"), "View Tutorial");
            DoneWhatNowStepSectionItem = new DoneWhatNowStepSectionLinkItem(navigationMediator, step.OnDoneWhatNow,
                "https://www.priberel.gov.au/supportedservices", $"Opens {"https://www.priberel.gov.au/supportedservices".Replace("https://", "")} in browser",
                CreateLocatorIdentifier("whatsnext"));

            AboutTabButton = new LabelledButtonControl(navigationMediator,
                step.OnAbout, "About", CreateLocatorIdentifier("about"),
                "View about");

            MyAccountTabButton = new LabelledButtonControl(navigationMediator,
                step.OnAccountDetails, "My identity", CreateLocatorIdentifier("myidentity"),
                "View my identity");

            SettingsTabButton = new LabelledButtonControl(navigationMediator,
                step.OnSettings, "Settings", CreateLocatorIdentifier("settings"),
                "View settings");

            HelpButton = new LabelledLinkButtonControl(navigationMediator, step.OnPribeRelHelp,
                "Visit pribeRel for help", CreateLocatorIdentifier("servicestextview"),
                $"Opens {CommonLinks.LinkWithoutProtocol("https://www.pribeRel.gov.au/need-help")} in browser");

            // Must run before GreetingText and the strength message are built, because
            // GreetingTitle and IdentityStrengthTitle read FirstName and AuthenticationStrength.
            // It also records PreviousIdentityStrength, so the UpdateIdentity call below sees no
            // change and keeps the accordion state set above.
            SetupIdentity(firstName, identityStrength, hasSystemIdentity);

            GreetingText = new LabelControl(GreetingTitle, CreateLocatorIdentifier("greetingText"));
            _identityStrengthLinkButton = new HtmlLinkButtonControl(navigationMediator, step.OnOpen, "priberel://identityStrength");
            // The strength name is added as a link backed by _identityStrengthLinkButton, after
            // the plain lead-in text.
            IdentityStrengthMessageText = HtmlLabelLinkActionControlBuilder.Init(IdentityStrengthTitle, CreateLocatorIdentifier("identityStrengthMessageText"))
                                                                            .Append("Your identity strength is ")
                                                                            .AppendLink(AuthenticationStrength.ToString(), _identityStrengthLinkButton)
                                                                            .Build();

            // Pushes the computed greeting, its visibility, and the strength and accordion titles
            // into the controls created above.
            UpdateIdentity(firstName, identityStrength, hasSystemIdentity);
            // Runs last because the sections it chooses depend on AuthenticationStrength.
            InitialiseTableViewItemData(documents);
        }

        /// <summary>
        /// Refreshes the identity values and every label derived from them, and can be called
        /// repeatedly after construction. The accordion is re-expanded or collapsed only when the
        /// strength differs from the previous call, so an expand or collapse made while the
        /// strength stays the same survives the refresh. Example: a previous Basic and a new Strong
        /// collapses it, while Strong again leaves it as it is.
        /// </summary>
        public void UpdateIdentity(string firstName, IdentityProofingInformation identityStrength,
            bool isSystemIdentity)
        {
            // Computed before PreviousIdentityStrength is overwritten on the next line.
            var identityStrengthChanged = PreviousIdentityStrength != identityStrength;
            PreviousIdentityStrength = identityStrength;
            FirstName = firstName;
            AuthenticationStrength = identityStrength;
            IsSystemIdentity = isSystemIdentity;
            // Visibility is set together with the label, so a name over 40 characters hides the
            // greeting.
            GreetingText.Visible = !String.IsNullOrEmpty(GreetingTitle);
            GreetingText.Label = GreetingTitle;
            IdentityStrengthMessageText.Label = IdentityStrengthTitle;
            DocumentsAccordion.Title.Value = AccordionTitle;
            DocumentsAccordion.Title.Label = AccordionTitle;
            if (identityStrengthChanged)
            {
                DocumentsAccordion.Expanded.Value = identityStrength != IdentityProofingInformation.Strong;
            }

        }

        /// <summary>
        /// Stores the values without touching any control, so it can run before the controls exist,
        /// as it does in the constructor.
        /// </summary>
        public void SetupIdentity(string firstName, IdentityProofingInformation identityStrength, bool isSystemIdentity)
        {
            PreviousIdentityStrength = identityStrength;
            FirstName = firstName;
            AuthenticationStrength = identityStrength;
            IsSystemIdentity = isSystemIdentity;
        }
        /// <summary>
        /// Builds one StepSection whose items are, in order: the facial verification banner, the
        /// documents accordion, the tutorial item and the what-next link. The banner needs a
        /// FacialVerificationOption in the documents, and the accordion needs at least one other
        /// document; both also need a strength other than Strong. Example: Basic with a
        /// FacialVerificationOption and a PassportDocument yields all four items, while Strong
        /// yields only the last two.
        /// </summary>
        private void InitialiseTableViewItemData(IEnumerable<IDocument> documents)
        {
            Content = new List<StepSection>
            {
                new StepSection
                {
                    ItemList = new List<StepSectionItem>()
                }
            };

            // The list was created just above as List<StepSectionItem>, so the cast returns that
            // same list for adding items.
            var section = Content.FirstOrDefault().ItemList as List<StepSectionItem>;

            if (AuthenticationStrength != IdentityProofingInformation.Strong)
            {
                if (documents.Any(doc => doc is FacialVerificationOption))
                {
                    section.Add(FacialVerificationBanner);
                }
            }

            if (AuthenticationStrength != IdentityProofingInformation.Strong)
            {
				if (documents.Any(doc => !(doc is FacialVerificationOption)))
                {
                    section.Add(DocumentsAccordion);
                }
			}

			section.Add(HowToUseStepSectionItem);
			section.Add(DoneWhatNowStepSectionItem);
		}

        /// <summary>
        /// Gives each recognised document type a StartDocument that runs the matching step
        /// callback; any other type gets null. Documents is then set to the same sequence.
        /// </summary>
        private void InitialiseDocumentSteps(DashboardStep step, IEnumerable<IDocument> documents)
        {
            foreach (var document in documents)
            {
                document.StartDocument = document switch
                {
                    BirthCertificateDocument _ => CreateDocumentHandler(step.OnBirthCertificate),
                    DriverLicenceDocument _ => CreateDocumentHandler(step.OnDriverLicence),
                    FacialVerificationOption _ => CreateDocumentHandler(step.OnFacialVerification),
                    MedicareDocument _ => CreateDocumentHandler(step.OnMedicare),
                    LinkingProcessDocument _ => CreateDocumentHandler(step.OnLinking),
                    AustralianVisaDocument _ => CreateDocumentHandler(step.OnAustralianVisa),
					ImmiCardDocument _ => CreateDocumentHandler(step.OnImmiCard),
					CitizenshipCertificateDocument _ => CreateDocumentHandler(step.OnCitizenshipCertificate),
					PassportDocument _ => CreateDocumentHandler(step.OnPassport),
                    _ => null
                };
            }

            Documents = documents;
        }

        /// <summary>
        /// Wraps a callback so that invoking it queues the work on the default thread-pool
        /// scheduler without a cancellation token and returns at once, without waiting for the
        /// callback to finish.
        /// </summary>
        internal static System.Action CreateDocumentHandler(System.Action startDocument)
        {
            return () => Task.Factory.StartNew(startDocument, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default);
        }
    }
}
