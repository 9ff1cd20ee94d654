using pribeRel.Business.Contract.Common.Process;
using pribeRel.Business.Contract.Common.Session;
using pribeRel.Business.Contract.Common.Specification;

namespace pribeRel.Business.Specification
{
    /// <summary>
    /// Satisfied when the authentication has expired (the user was logged out).
    /// </summary>
    public class AuthenticationExpiredSpecification : Specification<IProcessInformation>
    {
        /// <inheritdoc />
        public override bool IsSatisfiedBy(IProcessInformation candidate)
        {
            // Only Expired matches; any other state, authenticated or not, leaves the rule
            // unsatisfied.
            return candidate.AuthenticatedState == AuthenticationState.Expired;
        }
    }
}
