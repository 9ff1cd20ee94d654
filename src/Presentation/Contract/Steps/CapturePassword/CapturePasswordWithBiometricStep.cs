/*
 * Abstract step for CapturePasswordWithBiometricViewModel; subclasses implement
 * OnCreateCredential.
 */
namespace pribeRel.Presentation.Contract.Steps.CapturePassword
{
    public abstract class CapturePasswordWithBiometricStep : StepBase<CapturePasswordWithBiometricViewModel>
    {
        public abstract void OnCreateCredential();
    }
}
