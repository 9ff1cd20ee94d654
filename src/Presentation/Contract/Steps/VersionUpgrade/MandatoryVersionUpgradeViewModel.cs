/*
 * An alert telling the user that an update is required, with a warning icon. It passes the base
 * only the upgrade action with its Update label. Unlike the optional alert it passes no dismiss
 * action, so this alert offers no way to decline. The description puts two <br/> tags between its
 * sentences.
 */
using System;
using pribeRel.Presentation.Contract.Steps.Alerts;

namespace pribeRel.Presentation.Contract.Steps.VersionUpgrade
{
    public class MandatoryVersionUpgradeViewModel : AlertViewModel
    {
        private const string UpgradeTitle = "Update";

        private const string TitleValue = "Update required";

        private const string DescriptionValue = "A new version of pribeRel is available.<br/><br/>" +
                                                "You need to update the app to keep using pribeRel.";

        public override AlertIconType IconType => AlertIconType.Warning;

        public MandatoryVersionUpgradeViewModel(INavigationMediator navigationMediator, Action upgrade)
            : base(navigationMediator, TitleValue, upgrade, UpgradeTitle, "update", DescriptionValue)
        {
        }
    }
}
