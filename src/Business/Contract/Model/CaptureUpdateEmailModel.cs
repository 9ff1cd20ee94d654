/*
 * Immutable holder for the email address entered in the update-email step.
 */
namespace pribeRel.Business.Contract.Model
{
    public class CaptureUpdateEmailModel
    {
        public string EmailAddress { get; }

        public CaptureUpdateEmailModel(string emailAddress)
        {
            EmailAddress = emailAddress;
        }
    }
}
