/*
 * Builds the confirm your name screen shown when two names differ: a banner, the current and
 * proposed names, the documents that could link them, and save, cancel and help buttons. Each
 * listed document has its StartDocument pointed at the step handler for its type, so choosing one
 * calls into the step. Subclasses supply only the proposed name title, using the locator id
 * prepared here.
 */
using System.Collections.Generic;
using pribeRel.Presentation.Contract.Controls;
using pribeRel.Presentation.Contract.Steps.Dashboard.Document;

namespace pribeRel.Presentation.Contract.Steps.Linking
{
    public abstract class LinkingDocumentIntroViewModel : ApplicationViewModelBase
    {
        private const string TitleString = "Confirm your name";
        private const string ScreenBarString = "Dummy";

        public abstract LabelControl ProposedNameTitle { get; }

        public LabelControl Title { get; }
        public LabelControl ScreenBar { get; }

        public LabelledButtonControl SaveForLaterButton { get; }
        public LabelledButtonControl CancelButton { get; }
        public LabelledLinkButtonControl HelpButton { get; }

        public MessageBoxControl PageBanner { get; }

        public LabelControl CurrentNameTitle { get; }
        public LabelControl CurrentNameValue { get; }
        public LabelControl ProposedNameValue { get; }

        public NameChangeContext NameChangeContext { get; }
        public IEnumerable<IDocument> DocumentList { get; }

        /// <summary>
        /// Always valid, as this screen holds no inputs to check.
        /// </summary>
        public override bool IsValid() => true;

        protected override string StepName => "confirmyourname";

        /// <summary>
        /// Holds only the suffix until the constructor turns it into a full locator id.
        /// </summary>
        protected string ProposedNameTitleLocatorId = "proposedname.title";

        protected LinkingDocumentIntroViewModel(INavigationMediator navigationMediator, LinkingDocumentIntroStep step, IEnumerable<IDocument> documents, NameChangeContext nameChangeContext) : base(navigationMediator)
        {
            // Runs in the base constructor, so subclass constructors that read this field get the
            // full id.
            ProposedNameTitleLocatorId = CreateLocatorIdentifier(ProposedNameTitleLocatorId);
            Title = new LabelControl(TitleString, CreateLocatorIdentifier("title"));
            ScreenBar = new LabelControl(ScreenBarString, CreateLocatorIdentifier("title"));

            DocumentList = documents;
            // DocumentList must be set first because AssignDocumentActions walks it.
            AssignDocumentActions(step);

            SaveForLaterButton = new LabelledButtonControl(navigationMediator, step.OnSaveForLater, "Save for later", CreateLocatorIdentifier("saveforlater"), "Saves for later");
            CancelButton = new LabelledButtonControl(navigationMediator, step.OnCancel, "Cancel", CreateLocatorIdentifier("cancel"), "Cancels");
            HelpButton = new LabelledLinkButtonControl(navigationMediator, step.OnHelp, "Help", CreateLocatorIdentifier("help.link"), $"Opens {CommonLinks.LinkWithoutProtocol("https://www.priberel.gov.au/verifyhelp")} in browser");
            PageBanner = new MessageBoxControl("<b>pribeRel cannot link your names</b><br/>You will need another document to prove the link between your names.", CreateLocatorIdentifier("infotext"), "Alert message", "Info alert");
            CurrentNameTitle = new LabelControl("Your pribeRel name is", CreateLocatorIdentifier("currentname.title"));
            CurrentNameValue = new LabelControl(nameChangeContext.CurrentName, CreateLocatorIdentifier("currentname.value"));
            ProposedNameValue = new LabelControl(nameChangeContext.ProposedName, CreateLocatorIdentifier("proposedname.value"));
            NameChangeContext = nameChangeContext;
        }

        /// <summary>
        /// Matches on the runtime type: change of name and marriage certificates get their step
        /// handler, and any other document has StartDocument set to null.
        /// </summary>
        private void AssignDocumentActions(LinkingDocumentIntroStep step)
        {
            foreach (var document in DocumentList)
            {
                switch (document)
                {
                    case Linking.DocumentItem.NameChangeCertificateDocument _:
                        document.StartDocument = step.OnNameChangeCertificate;
                        break;
                    case Linking.DocumentItem.MarriageCertificateDocument _:
                        document.StartDocument = step.OnMarriageCertificate;
                        break;
                    default:
                        document.StartDocument = null;
                        break;
                }
            }
        }
    }
}
