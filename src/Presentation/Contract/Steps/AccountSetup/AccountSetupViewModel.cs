/*
 * Builds the view models for the account-creation screen and for the alert shown to existing
 * users. The setup screen creates its logos, a hidden disclaimer and three buttons up front. Each
 * button's click goes to a callback on the IAccountSetupStep passed in, so the step, not the view
 * model, decides where navigation goes. The existing-user alert passes a fixed title, button
 * texts, locator keys and an HTML description to the AlertViewModel constructor that takes both an
 * affirmative and a negative action.
 */
using System;
using pribeRel.Presentation.Contract.Controls;
using pribeRel.Presentation.Contract.Inputs;
using pribeRel.Presentation.Contract.Steps.Alerts;

namespace pribeRel.Presentation.Contract.Steps.AccountSetup
{
    public class AccountSetupViewModel : NotificationStepViewModel
    {
        public override string ScreenName => "Create account screen";

        public LabelControl DisclaimerLabel { get; private set; }
        public ResourceImageControl ATOLogo { get; }
        public ResourceImageControl PribeRelLogo { get; }
        public ResourceImageControl DisclaimerIcon { get; }
        public LabelledButtonControl RegisterButton { get; }
        public LabelledButtonControl RecoverButton { get; }
        public LabelledButtonControl ExistingUserButton { get; }

        public override bool ShowLoading => false;

        protected override string StepName => "registration";

        /// <summary>
        /// HTML markup with line breaks and a link; it is shown only through DisclaimerLabel, which
        /// starts hidden.
        /// </summary>
        private readonly string _disclaimerText = "Create a pribeRel to access<br/>" +
                                                  "<a href='https://www.identity-app.example/supportedservices'>" +
                                                  "selected services</a> today.<br/><br/>" +
                                                  "You cannot use pribeRel to access norriNex at this time.";

        public AccountSetupViewModel(INavigationMediator navigationMediator, IAccountSetupStep step) : base(navigationMediator)
        {
            ATOLogo = new ResourceImageControl(CreateLocatorIdentifier("atologo"), "Australian government logo");
            PribeRelLogo = new ResourceImageControl(CreateLocatorIdentifier("priberellogo"), "pribeRel logo");
            DisclaimerIcon = new ResourceImageControl(CreateLocatorIdentifier("disclaimer.icon"), "Info alert");
            DisclaimerLabel = new LabelControl(_disclaimerText, CreateLocatorIdentifier("disclaimer.description"));
            // Starts hidden, and nothing in this class shows it again.
            DisclaimerLabel.Visible = false;
            RegisterButton = new LabelledButtonControl(navigationMediator, step.OnRegisterClicked, "Create a pribeRel", CreateLocatorIdentifier("createapriberel"),
                "Creates a new account");
            // RecoverButton gets empty text and an empty locator identifier, not one built by
            // CreateLocatorIdentifier. It is hidden a few lines below, so it carries only its hint
            // text and the step's recover callback.
            RecoverButton = new LabelledButtonControl(navigationMediator, step.OnRecoverClicked, "", "", "Resets app");
            ExistingUserButton = new LabelledButtonControl(navigationMediator, step.OnExistingAccountClicked, "I am an existing user", CreateLocatorIdentifier("existingpriberel"),
            "Sets up an existing account");
            RecoverButton.Visible = false;
        }

        /// <summary>
        /// Always valid, and Reset below does nothing, because this screen holds no inputs to check
        /// or clear.
        /// </summary>
        public override bool IsValid()
        {
            return true;
        }

        public override void Reset()
        {
        }
    }

    public class ExistingUserAlertViewModel : AlertViewModel
    {
        private const string OkTitle = "Continue";
        private const string CancelTitle = "Cancel";

        private const string TitleValue = "Your details";

        private const string DescriptionValue = "To connect to the identity you previously set up, you must use the same name and email address.<br/><br/>" +
                                              "To protect your identity you need to re-verify your identity documents.<br/><br/>" +
                                              "<a href=\"https://www.identity-app.example/existing-user\">Get help</a>";

        public override AlertIconType IconType => AlertIconType.Information;

        /// <summary>
        /// Ten arguments with an Action in third place resolve to the base overload that has no
        /// error code. That overload replaces the hidden placeholder PreviousButton with a Cancel
        /// button. The content description names the same link that the description's anchor uses.
        /// </summary>
        public ExistingUserAlertViewModel(INavigationMediator navigationMediator, Action affirmative, Action negative) : base(navigationMediator, TitleValue, affirmative, OkTitle, "continue", negative, CancelTitle, "cancel", DescriptionValue,
                $"Opens {CommonLinks.LinkWithoutProtocol("https://www.identity-app.example/existing-user")} in browser")
        {
        }
    }
}
