/*
 * Step contract whose OnContinue the identity strength popup's Close button calls.
 */
namespace pribeRel.Presentation.Contract.Steps.Alerts
{
    public abstract class IdentityStrengthMessagePopupStep : StepBase<IdentityStrengthMessagePopupViewModel>
    {
        public abstract void OnContinue();
    }
}
