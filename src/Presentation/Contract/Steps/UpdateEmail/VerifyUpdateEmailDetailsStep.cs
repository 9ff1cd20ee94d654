/*
 * The step behind the code screen; each of its four abstract methods backs one button there.
 */
namespace pribeRel.Presentation.Contract.Steps.UpdateEmail
{
    public abstract class VerifyUpdateEmailDetailsStep : StepBase<VerifyUpdateEmailViewModel>
    {
        public abstract void OnBack();

        public abstract void OnCancel();

        public abstract void OnResend();

        public abstract void OnSubmit();
    }
}
