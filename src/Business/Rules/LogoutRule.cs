/*
 * Maps BusinessState.Logout to the authentication-expired specification; it needs no uriService,
 * so its constructor takes no arguments.
 */
using pribeRel.Business.Contract;
using pribeRel.Business.Specification;

namespace pribeRel.Business.Rules
{
    public class LogoutRule : Rule
    {
        public LogoutRule() :
            base(
                BusinessState.Logout,
                new AuthenticationExpiredSpecification()
            )
        {
        }
    }
}
