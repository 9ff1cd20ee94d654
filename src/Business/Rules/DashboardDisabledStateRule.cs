using pribeRel.Business.Contract;
using pribeRel.Business.Specification.Process;

namespace pribeRel.Business.Rules
{
    /// <inheritdoc />
    /// <summary>
    /// Dashboard disabled state.
    /// 
    /// Deciding factors include:
    /// 
    /// * Locked process and/or unable to verify process.
    /// </summary>
    public class DashboardDisabledStateRule : Rule
    {
        /// <inheritdoc />
        public DashboardDisabledStateRule() :
            base(
                BusinessState.Dashboard,
                new LockedProcessSpecification()
                    .Or(new UnableToVerifyProcessSpecification())
            )
        {
        }
    }
}
