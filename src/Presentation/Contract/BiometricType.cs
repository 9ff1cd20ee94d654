/*
 * Biometric kinds, with Generic and None alongside the specific ones.
 */
namespace pribeRel.Presentation.Contract
{
    public enum BiometricType
    {
        Touch,
        Face,
        FingerPrint,
        Generic,
        None,
    }
}
