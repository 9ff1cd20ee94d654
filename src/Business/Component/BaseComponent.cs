/*
 * Base class that gives components the application and an AutoMapper instance, plus helpers that
 * resolve a ResourceLink. A link can be found by a LinkSpecification or by target type and verb.
 * The specification lookups run against process information. If the application implements
 * IProcessInformation it is used directly; otherwise a ProcessInformation snapshot is built from
 * the current session and the capabilities. SearchLink returns null when nothing matches, while
 * the FindLink and GetLink overloads throw LinkNotFoundException.
 */
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using pribeRel.Business.Contract;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Business.Specification.Link;
using pribeRel.Presentation;

namespace pribeRel.Business.Component
{
    public class BaseComponent
    {
        protected IApplication Application { get; }
        protected IMapper Mapper;

        public BaseComponent(IApplication application, IMapper mapper)
        {
            Application = application;
            Mapper = mapper;
        }

        protected ResourceLink FindLink(LinkSpecification specification)
        {
            // When the application is not itself IProcessInformation, this needs CurrentSession,
            // its AuthenticatedContext and Device to be set.
            var processInformation = Application is IProcessInformation
                ? (IProcessInformation) Application
                : new ProcessInformation(Application.CurrentSession.SessionProcess,
                    Application.CurrentSession.AuthenticatedContext.AuthenticatedState, Application.Capabilities,
                    Application.UpgradeLink, Application.UpgradeActioned, Application.Device.Capabilities);

            // Without extra links the specification sees only what the process information
            // carries.
            return specification.FindLink(processInformation) ?? throw new LinkNotFoundException();
        }

        /// <summary>
        /// Lets a specification search the supplied links as well, through a
        /// ProcessInformationFacade. This is the one lookup that returns null, so callers can treat
        /// "no link" as a normal outcome.
        /// </summary>
        protected ResourceLink SearchLink(LinkSpecification specification, IEnumerable<ResourceLink> links)
        {
            var processInformation = Application is IProcessInformation
                ? (IProcessInformation)Application
                : new ProcessInformation(Application.CurrentSession.SessionProcess,
                    Application.CurrentSession.AuthenticatedContext.AuthenticatedState, Application.Capabilities,
                    Application.UpgradeLink, Application.UpgradeActioned, Application.Device.Capabilities);

            var process = new ProcessInformationFacade(processInformation, links);

            var link = specification.FindLink(process);

            return link;
        }

        protected ResourceLink FindLink(LinkSpecification specification, IEnumerable<ResourceLink> links)
        {
            // Same search as SearchLink, but it throws when nothing matches.
            return SearchLink(specification, links) ?? throw new LinkNotFoundException();
        }

        protected ResourceLink FindLink(TargetType targetType, string verb, IEnumerable<ResourceLink> links)
        {
            // The first match in enumeration order wins. The verb comparison ignores case, so a
            // link with verb "POST" matches "post".
            var result = links.FirstOrDefault(responseLink => responseLink.Target == targetType && responseLink.Verb.Equals(verb, System.StringComparison.InvariantCultureIgnoreCase));
            if (result == null)
            {
                throw new LinkNotFoundException();
            }
            return result;
        }

        protected ResourceLink FindLink(TargetType targetType, IEnumerable<ResourceLink> links)
        {
            // Ignores the verb and takes the first link with the given target.
            var result = links.FirstOrDefault(responseLink => responseLink.Target == targetType);
            if (result == null)
            {
                throw new LinkNotFoundException();
            }
            return result;
        }

        protected ResourceLink GetLink(LinkSpecification specification, IEnumerable<ResourceLink> links)
        {
            // Hands the raw links to the specification, with no process information involved.
            var link = specification.FindLink(links);
            return link ?? throw new LinkNotFoundException();
        }
    }
}
