/*
 * Step contract with a single credential-creation handler.
 */
namespace pribeRel.Presentation.Contract.Steps.CapturePassword
{
    public interface ICapturePasswordStep : IStep
    {
        void OnCreateCredential();
    }
}
