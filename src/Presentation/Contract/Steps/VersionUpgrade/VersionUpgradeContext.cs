/*
 * Carries the address to upgrade from and whether the update is forced, both fixed at
 * construction; the other IViewModel members give fixed answers: no error, no messages, always
 * valid and nothing to reset.
 */
using System.Collections.ObjectModel;

namespace pribeRel.Presentation.Contract.Steps.VersionUpgrade
{
    public class VersionUpgradeContext : IViewModel
    {
        public string ScreenName => "Version upgrade screen";
        public string UpgradeLink { get; }
        public bool ForcedUpdate { get; }
        public PageErrorMessage ErrorMessage => null;
        public ObservableCollection<PageMessage> Messages { get; } = new ObservableCollection<PageMessage>();
        public VersionUpgradeContext(string upgradeUrl, bool forced)
        {
            UpgradeLink = upgradeUrl;
            ForcedUpdate = forced;
        }
        public bool IsValid()
        {
            return true;
        }

        public void Reset()
        {
        }

        /// <summary>
        /// Never set, so it always reads false.
        /// </summary>
        public bool ShowLoading { get; }
    }
}
