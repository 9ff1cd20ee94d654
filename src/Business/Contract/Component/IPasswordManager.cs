/*
 * Sets, checks, changes and reports the user's password. Results come back as
 * VerifyPasswordResultModel, except HasPasswordSet, which returns a plain bool.
 */
using pribeRel.Business.Contract.Model;

namespace pribeRel.Business.Contract.Component
{
    public interface IPasswordManager
    {
        void SetUserPassword(string password);

        VerifyPasswordResultModel CheckPassword(string password);

        VerifyPasswordResultModel ChangePassword(string currentPassword, string newPassword);

        bool HasPasswordSet();

        VerifyPasswordResultModel GetPasswordStatus();
    }
}
