/*
 * Offers to protect the account with biometrics of the given type. Both choices call
 * PersonalDetailsState.UseBiometricsAsync, next with true and not now with false, so the state
 * alone decides what each answer does.
 */
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.States;
using pribeRel.Presentation.Contract.Steps.SecureYourAccount;

namespace pribeRel.Presentation.Steps
{
    public class SecureYourAccountStep : BaseStep<PersonalDetailsState, SecureYourAccountViewModel>, ISecureYourAccountStep
    {
        public SecureYourAccountStep (PersonalDetailsState state, Contract.INavigationMediator navigationMediator, BiometricType type) : base(state)
        {
            StepViewModel = new SecureYourAccountViewModel(navigationMediator, this, type);
        }

        public void OnNext()
        {
            State.UseBiometricsAsync(true);
        }

        public void OnNotNow()
        {
            State.UseBiometricsAsync(false);
        }
    }
}
