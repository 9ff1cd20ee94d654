/*
 * Step contract with a single next handler.
 */
namespace pribeRel.Presentation.Contract.Steps.CaptureEmail
{
    public interface ICaptureEmailStep : IStep
    {
        void OnNextClicked();
    }
}
