/*
 * Maps BusinessState.VersionUpgrade to the version upgrade specification; like LogoutRule it needs
 * no uriService.
 */
using pribeRel.Business.Contract;
using pribeRel.Business.Specification;

namespace pribeRel.Business.Rules
{
    public class VersionUpgradeStateRule : Rule
    {
        public VersionUpgradeStateRule() :
            base(
                BusinessState.VersionUpgrade,
                new VersionUpgradeSpecification()
            )
        {
        }
    }
}
