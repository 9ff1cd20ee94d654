/*
 * Defines the warning alert shown when the user says they forgot their password; it offers to try
 * again or to set the app up again. It adds no behaviour of its own. It passes a fixed title,
 * button labels, an HTML description and link accessibility text to AlertViewModel, along with the
 * caller's two actions: affirmative for "Try again" and negative for the setup option.
 */
using pribeRel.Presentation.Contract.Steps.Alerts;

namespace pribeRel.Presentation.Contract.Steps.Authenticate
{
    public class ForgottenPasswordViewModel : AlertViewModel
    {
        private const string OkTitle = "Try again";
        private const string CancelTitle = "Setup pribeRel again";
        private const string TitleValue = "I forgot my password";
        /// <summary>
        /// The description carries HTML markup, and the last base argument describes the same link,
        /// so the two must change together.
        /// </summary>
        private const string DescriptionValue = "If you can't remember your password, you need to setup your pribeRel again to keep it safe." +
                                    "<br/><br/>Learn how to make it " + 
                                    "<a href=\"https://www.identity-app.example/password\">easy to login</a> next time.";

        public override AlertIconType IconType => AlertIconType.Warning;

        public ForgottenPasswordViewModel(INavigationMediator navigationMediator, System.Action affirmative,
            System.Action negative)
            : base(navigationMediator,
                TitleValue,
                affirmative,
                OkTitle,
                "continue",
                negative,
                CancelTitle,
                "back",
                DescriptionValue,
                "Opens " + CommonLinks.LinkWithoutProtocol("https://www.identity-app.example/password") +" in browser")
        { }
    }
}
