/*
 * The step behind the new-address screen; its view model binds Back and Get code to OnBack and
 * OnSubmit.
 */
namespace pribeRel.Presentation.Contract.Steps.UpdateEmail
{
    public abstract class UpdateEmailDetailsStep : StepBase<UpdateEmailViewModel>
    {
        public abstract void OnBack();

        public abstract void OnSubmit();
    }
}
