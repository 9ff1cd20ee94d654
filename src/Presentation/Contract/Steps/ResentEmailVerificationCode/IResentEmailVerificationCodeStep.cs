/*
 * Step contract with a single dismiss handler.
 */
namespace pribeRel.Presentation.Contract.Steps.ResentEmailVerificationCode
{
    public interface IResentEmailVerificationCodeStep : IStep
    {
        void Dismiss();
    }
}
