/*
 * The states a context reports. ExpiredContext always gives Expired, and UnauthenticatedContext
 * always gives Unauthenticated.
 */
namespace pribeRel.Business.Contract.Common.Session
{
    public enum AuthenticationState
    {
        Unauthenticated,
        AuthenticatedPasswordOnly,
        AuthenticatedPasswordAndKeystore,
        Expired,
        Undetermined,
        Abandoned,
        SessionAvailable,
        TokenExpired
    }
}
