/*
 * Alert prompting an app upgrade, whose view model depends on context.ForcedUpdate.
 */
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Steps.Alerts;
using pribeRel.Presentation.Contract.Steps.VersionUpgrade;
using pribeRel.Presentation.States;

namespace pribeRel.Presentation.Steps
{
    public class VersionUpgradeStep : AlertStep
    {
        public VersionUpgradeStep(VersionUpgradeState state, Contract.INavigationMediator navigationMediator, VersionUpgradeContext context)
        {
            // A forced update offers only continue, which completes the state with the Continue
            // command; an optional update also offers dismissal through DismissOptionalUpgrade.
            if(context.ForcedUpdate)
            {
                StepViewModel = new MandatoryVersionUpgradeViewModel(navigationMediator,
                    () => state.CompleteState(context, Contract.Transition.Command.Continue));
            }
            else
            {
                StepViewModel = new OptionalVersionUpgradeViewModel(navigationMediator, () => state.CompleteState(context, Contract.Transition.Command.Continue), state.DismissOptionalUpgrade);
            }
        }
    }
}
