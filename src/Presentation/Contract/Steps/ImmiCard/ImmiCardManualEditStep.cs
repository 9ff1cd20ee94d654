/*
 * Step contract whose three handlers back the submit, back and help buttons of the manual ImmiCard
 * form.
 */
namespace pribeRel.Presentation.Contract.Steps.ImmiCard
{
    public abstract class ImmiCardManualEditStep : StepBase<ImmiCardManualViewModel>
    {
        public abstract void OnSubmit();

        public abstract void OnBack();

        public abstract void OnHelp();
    }
}
