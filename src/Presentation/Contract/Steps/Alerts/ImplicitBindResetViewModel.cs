/*
 * Models the warning alert shown when identity could not be proved, with one Continue button and a
 * required error code. A null title or description falls back to the fixed text through ??. An
 * empty or whitespace value is not null, so it passes through and is then rejected by the base
 * EnsureArg checks.
 */
using System;

namespace pribeRel.Presentation.Contract.Steps.Alerts
{
    public class ImplicitBindResetViewModel : AlertViewModel
    {
        private const string TitleValue = "Unable to verify";

        private const string DescriptionValue = "pribeRel could not prove your identity at this time.<br/><br/>" +
                                                "<a href=\"https://www.identity-app.example/help\">Visit pribeRel</a> to get help.";

        public override AlertIconType IconType => AlertIconType.Warning;

        public ImplicitBindResetViewModel(INavigationMediator navigationMediator, Action affirmative, Action negative, string errorCode, string title, string description)
            : base(
                navigationMediator,
                title ?? TitleValue,
                errorCode,
                affirmative,
                "Continue", "continue",
                description ?? DescriptionValue,
                $"Opens {CommonLinks.LinkWithoutProtocol("https://www.identity-app.example/help")} in browser")
        {
        }
    }
}
