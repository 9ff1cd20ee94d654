/*
 * Builds the popup that explains the three identity strength levels. Each level becomes one titled
 * control that combines an image, a title, a label and a longer description, all keyed by locator
 * identifiers. The only action is a Close button that calls the step's OnContinue.
 */
using pribeRel.Presentation.Contract.Controls;

namespace pribeRel.Presentation.Contract.Steps.Alerts
{
    public class IdentityStrengthMessagePopupViewModel : ApplicationViewModelBase
    {
        private const string PopupTitle = "Identity strength";

        private const string BasicTitle = "Basic";
        private const string StandardTitle = "Standard";
        private const string StrongTitle = "Strong";

        private const string ButtonText = "Close";

        /// <summary>
        /// Each image description repeats its level title.
        /// </summary>
        private const string BasicImageDescription = "Basic";
        private const string StandardImageDescription = "Standard";
        private const string StrongImageDescription = "Strong";

        private const string BasicLabel = "Verify two identity documents to increase your identity strength to Standard.";
        private const string StandardLabel = "Allows access to most government online services.";
        private const string StrongLabel = "Verify at least two identity documents and your photo for added security and to access more online services.";

        public override string ScreenName => "Identity strength screen";

        public override bool ShowLoading => false;

        /// <summary>
        /// An information popup has nothing to validate.
        /// </summary>
        public override bool IsValid()
        {
            return true;
        }

        protected override string StepName => "identitystrengthpopup";

        public LabelControl MessagePopupTitle { get; }

        public TitledLabelWithResourceImageControl BasicStrengthInformation { get; }

        public TitledLabelWithResourceImageControl StandardStrengthInformation { get; }

        public TitledLabelWithResourceImageControl StrongStrengthInformation { get; }

        public LabelledButtonControl NextButton { get; }

        /// <summary>
        /// Each description is the level title followed by the label's wording. The wording is
        /// written out again as its own literal, not built from BasicLabel and its siblings, so
        /// editing a label does not change its description. Field initialisers run before the
        /// constructor body, so these values are ready when the controls are built.
        /// </summary>
        private readonly string _basicDescription = $"{BasicTitle} Verify two identity documents to increase your identity strength to Standard.";
        private readonly string _standardDescription = $"{StandardTitle} Allows access to most government online services.";
        private readonly string _strongDescription = $"{StrongTitle} Verify at least two identity documents and your photo for added security and to access more online services.";

        public IdentityStrengthMessagePopupViewModel(INavigationMediator navigationMediator, IdentityStrengthMessagePopupStep step) : base(navigationMediator)
        {
            MessagePopupTitle = new LabelControl(PopupTitle, CreateLocatorIdentifier("title"));

            // This ResourceImageControl overload takes an extra leading string, the level key,
            // before the locator identifier and description. Interpolating a lone constant, as in
            // the title and label arguments, yields that constant unchanged.
            BasicStrengthInformation = new TitledLabelWithResourceImageControl(
                new ResourceImageControl("basic", CreateLocatorIdentifier("basic.icon"), BasicImageDescription),
                $"{BasicTitle}",
                $"{BasicLabel}",
                _basicDescription,
                CreateLocatorIdentifier("basic"));

            StandardStrengthInformation = new TitledLabelWithResourceImageControl(
                new ResourceImageControl("standard", CreateLocatorIdentifier("standard.icon"), StandardImageDescription),
                $"{StandardTitle}",
                $"{StandardLabel}",
                _standardDescription,
                CreateLocatorIdentifier("standard"));

            StrongStrengthInformation = new TitledLabelWithResourceImageControl(
                new ResourceImageControl("strong", CreateLocatorIdentifier("strong.icon"), StrongImageDescription),
                $"{StrongTitle}",
                $"{StrongLabel}",
                _strongDescription,
                CreateLocatorIdentifier("strong"));

            // Close is the only action on the popup; it invokes the step's OnContinue.
            NextButton = new LabelledButtonControl(NavigationMediator, step.OnContinue, ButtonText, CreateLocatorIdentifier("close"), "Closes message");
        }
    }
}
