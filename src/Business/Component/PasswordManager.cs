/*
 * Uses the default limits: five failures per stage, then 5-minute, 20-minute and 24-hour lockouts.
 */
using pribeRel.Services.Storage.Contract;

namespace pribeRel.Business.Component
{
    public class PasswordManager : ConfirgurablePasswordManager
    {
        public PasswordManager(IStorage secureStorage)
            :base(secureStorage)
        {
        }
    }
}
