using System.Collections.Generic;
using System.Linq;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Services.Uri.Contract;

namespace pribeRel.Business.Specification.Link
{
    /// <summary>
    /// Satisfied when the process offers exactly one next link: one link to the API (target Api)
    /// that asks for an authentication other than None. That link is the one found.
    /// </summary>
    public class OnlyOneNextLinkSpecification : LinkSpecification
    {
        /// <summary>
        /// Template and verb stay unset because IsMatch is overridden and looks only at target and
        /// authentication.
        /// </summary>
        public OnlyOneNextLinkSpecification(IUriService uriService) :
            base(uriService)
        {
        }

        /// <inheritdoc />
        public override ResourceLink FindLink(IEnumerable<ResourceLink> links)
        {
            var nextLinks = links.Where(IsMatch).ToList();

            // No next link and several next links both give null, so in either case the
            // specification is not satisfied.
            return nextLinks.Count == 1 ? nextLinks[0] : null;
        }

        /// <inheritdoc />
        protected override bool IsMatch(ResourceLink link)
        {
            return link.Target == TargetType.Api && link.AuthenticationMethod != AuthenticationType.None;
        }
    }
}
