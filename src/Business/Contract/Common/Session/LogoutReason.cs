/*
 * Why a session ended; ExpiredContext treats only RequestedByUser as a logout the user started.
 */
namespace pribeRel.Business.Contract.Common.Session
{
    public enum LogoutReason
    {
        RequestedByUser,
        InactivityTimeoutReached,
        MaximumTimeoutReached,
        UserDidNotLogOut,
        ChangedDetected
    }
}
