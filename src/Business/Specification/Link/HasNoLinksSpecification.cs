using System.Linq;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Business.Contract.Common.Specification;

namespace pribeRel.Business.Specification.Link
{
    /// <summary>
    /// Satisfied when the process offers no next link: no link to the API (target Api) that asks for an
    /// authentication other than None. The links to the process itself and to the variations do not count.
    /// </summary>
    public class HasNoLinksSpecification : Specification<IProcessInformation>
    {
        /// <inheritdoc />
        public override bool IsSatisfiedBy(IProcessInformation candidate)
        {
            // An empty link list satisfies this. A null current process or a null link list throws
            // instead of counting as no links.
            return !candidate.CurrentProcess.CurrentLinks.Any(link =>
                link.Target == TargetType.Api && link.AuthenticationMethod != AuthenticationType.None);
        }
    }
}
