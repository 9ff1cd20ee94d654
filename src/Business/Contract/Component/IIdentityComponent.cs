/*
 * Synchronous identity calls: register by email, set names and a string date of birth, change
 * email, or clear.
 */
namespace pribeRel.Business.Contract.Component
{
    public interface IIdentityComponent
    {
        void RegisterUser(string email);
        void UpdateIdentity(string firstName, string lastName, string dateOfBirth);
        void UpdateEmail(string emailAddress);
        void Clear();
    }
}
