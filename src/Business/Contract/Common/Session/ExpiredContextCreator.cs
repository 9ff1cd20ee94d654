/*
 * A static factory that returns a new ExpiredContext for the given logout reason on each call.
 */
namespace pribeRel.Business.Contract.Common.Session
{
    public static class ExpiredContextCreator
    {
        public static ExpiredContext CreateExpiredContext(LogoutReason expiryReason)
        {
            return new ExpiredContext(expiryReason);
        }
    }
}
