/*
 * Rebuilds the variations on the current authenticated identity from the variation specifications
 * that apply to the given links. The injected process information and the supplied links are
 * combined in a ProcessInformationFacade, which each specification is checked against.
 */
using System.Collections.Generic;
using System.Linq;
using pribeRel.Business.Contract;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Business.Contract.Common.Session;
using pribeRel.Business.Specification.Link.Variation;
using pribeRel.Presentation;

namespace pribeRel.Business.Identity
{
    public class IdentityManager : IIdentityManager
    {
        private ISession _session;
        private readonly IEnumerable<CreateVariationSpecification> _variationLinks;
        private readonly IProcessInformation _processInformation;

        public IdentityManager(ISession session, IEnumerable<CreateVariationSpecification> variationLinks, IProcessInformation processInformation)
        {
            _processInformation = processInformation;
            _variationLinks = variationLinks;
            _session = session;
        }

        public void UpdateVariations(IEnumerable<ResourceLink> resourceLinks)
        {
            var process = new ProcessInformationFacade(_processInformation, resourceLinks);

            // Each satisfied specification turns the link it finds into a variation. The query is
            // lazy, so it is evaluated whenever Variations is enumerated, against the captured
            // facade.
            var variations =
                _variationLinks.Where(t => t.IsSatisfiedBy(process))
                    .Select(t => t.GetVariation(t.FindLink(process)));

            _session.AuthenticatedContext.Current.PribeRelentity.Variations = variations;
        }
    }
}
