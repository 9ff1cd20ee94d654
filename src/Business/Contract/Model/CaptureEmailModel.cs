/*
 * Immutable holder for the email address a person enters to be captured.
 */
namespace pribeRel.Business.Contract.Model
{
    public class CaptureEmailModel
    {
        public string EmailAddress { get; }

        public CaptureEmailModel(string emailAddress)
        {
            EmailAddress = emailAddress;
        }
    }
}
