/*
 * Code input fixed to the "Verification code" label and verification-code metadata, with only the
 * accessibility identifier supplied by the caller.
 */
namespace pribeRel.Presentation.Contract.Inputs
{
    public class VerifyUpdateEmailCodeInput : CodeInput
    {
        public VerifyUpdateEmailCodeInput
        (
            string accessibilityId
        )
            : base
            (
                "Verification code",
                accessibilityId,
                6,
                InputMetaData.VerificationCode
            )
        {
        }
    }
}
