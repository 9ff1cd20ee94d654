using System;
using System.Collections.Generic;
using System.Linq;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Business.Contract.Common.Specification;
using pribeRel.Services.Uri.Contract;

namespace pribeRel.Business.Specification.Link
{
    /// <summary>
    /// A specification over the process information that is satisfied when the process's current links hold a link it matches.
    /// By default a link matches when its verb (and target, when one is given) is the expected one and its URL fits
    /// one of the <see cref="LinkTemplates"/>.
    /// </summary>
    public abstract class LinkSpecification : Specification<IProcessInformation>
    {
        private readonly IUriService _uriService;
        private readonly string _template;
        private readonly string _verb;
        private readonly TargetType? _target;

        /// <summary>
        /// Leaves template, verb and target unset, so it is only for subclasses that override
        /// IsMatch, because the default IsMatch needs all three.
        /// </summary>
        protected LinkSpecification(IUriService uriService)
        {
            _uriService = uriService;
        }

        /// <summary>
        /// A null target means the link's target is not checked.
        /// </summary>
        protected LinkSpecification(IUriService uriService, string template, string verb, TargetType? target = null)
            : this(uriService)
        {
            _template = template;
            _verb = verb;
            _target = target;
        }

        /// <inheritdoc />
        public override bool IsSatisfiedBy(IProcessInformation candidate)
        {
            // True exactly when FindLink finds a link, so overriding FindLink changes this too.
            return FindLink(candidate) != null;
        }

        /// <summary>
        /// The link of the process's current links that this specification matches, or null.
        /// </summary>
        public ResourceLink FindLink(IProcessInformation processInformation)
        {
            return FindLink(processInformation.CurrentProcess.CurrentLinks);
        }

        /// <summary>
        /// The first of the given links that this specification matches, or null.
        /// </summary>
        public virtual ResourceLink FindLink(IEnumerable<ResourceLink> links)
        {
            // When several links match, the first in the order the server sent them wins.
            return links.FirstOrDefault(IsMatch);
        }

        /// <summary>
        /// Whether the link has the expected verb and target and its URL fits the template.
        /// </summary>
        protected virtual bool IsMatch(ResourceLink link)
        {
            // The verb is compared ordinally ignoring case, so "POST" matches "post"; BaseUri lets
            // relative link paths be matched.
            return string.Equals(link.Verb, _verb, StringComparison.OrdinalIgnoreCase)
                   && (_target == null || link.Target == _target)
                   && _uriService.Match(_template, link.Url, LinkTemplates.BaseUri).Match;
        }
    }
}
