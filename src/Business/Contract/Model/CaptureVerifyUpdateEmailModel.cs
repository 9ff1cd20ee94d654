/*
 * Immutable pair of an email address and the verification code entered for it during the email
 * update, stored without checks.
 */
namespace pribeRel.Business.Contract.Model
{
    public class CaptureVerifyUpdateEmailModel
    {
        public string EmailAddress { get; }

        public string VerificationCode { get; }

        public CaptureVerifyUpdateEmailModel(string emailAddress, string verificationCode)
        {
            EmailAddress = emailAddress;
            VerificationCode = verificationCode;
        }
    }
}
