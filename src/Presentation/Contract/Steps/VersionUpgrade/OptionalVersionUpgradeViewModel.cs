/*
 * An alert offering an update, with an information icon. It passes the base two actions, each with
 * its label and lowercase key: upgrade under Update and dismiss under Not now. This lets the user
 * decline.
 */
using System;
using pribeRel.Presentation.Contract.Steps.Alerts;

namespace pribeRel.Presentation.Contract.Steps.VersionUpgrade
{
    public class OptionalVersionUpgradeViewModel : AlertViewModel
    {
        private const string UpgradeTitle = "Update";
        private const string DismissTitle = "Not now";

        private const string TitleValue = "Update available";

        private const string DescriptionValue = "A new version of pribeRel is available.";

        public override AlertIconType IconType => AlertIconType.Information;

        public OptionalVersionUpgradeViewModel(INavigationMediator navigationMediator, Action upgrade, Action dismiss)
            : base(navigationMediator, TitleValue, upgrade, UpgradeTitle, "update", dismiss, DismissTitle, "notnow", DescriptionValue)
        {
        }
    }
}
