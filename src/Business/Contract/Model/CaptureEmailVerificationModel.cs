/*
 * Immutable pair of an email address and the verification code entered for it, stored as given
 * without checks.
 */
namespace pribeRel.Business.Contract.Model
{
    public class CaptureEmailVerificationModel
    {
        public string EmailAddress { get; }

        public string VerificationCode { get; }

        public CaptureEmailVerificationModel(string emailAddress, string verificationCode)
        {
            EmailAddress = emailAddress;
            VerificationCode = verificationCode;
        }
    }
}
