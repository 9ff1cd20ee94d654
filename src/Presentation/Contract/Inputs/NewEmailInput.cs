/*
 * A "New email address" field built on EmailInput, passing 254 and the EmailAddress metadata.
 */
namespace pribeRel.Presentation.Contract.Inputs
{
    public class NewEmailInput : EmailInput
    {
        public NewEmailInput(string accessibilityId) : base("New email address", accessibilityId, 254, InputMetaData.EmailAddress)
        {
        }
    }
}
