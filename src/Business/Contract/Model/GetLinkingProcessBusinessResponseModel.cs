/*
 * Two constructors build this model; the shorter one chains to the full one with a null identity,
 * so Identity may be null and must be checked before use.
 */
using System.Collections.Generic;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Common.Process;

namespace pribeRel.Business.Contract.Model
{
    /// <summary>
    /// The name-linking process: the name on the identity, the name on the document that started it, and its status.
    /// </summary>
    public class GetLinkingProcessBusinessResponseModel : IBusinessResponseModel
    {
        public string CurrentName { get; }

        public string ProposedName { get; }

        /// <summary>
        /// Null whenever the five-argument constructor was used.
        /// </summary>
        public IdentityModel Identity { get; }

        public IEnumerable<Message> Messages { get; }

        public IEnumerable<ResourceLink> Links { get; }

        public LinkingProcessStatus Status { get; }

        public GetLinkingProcessBusinessResponseModel(string currentName, string proposedName,
            IEnumerable<Message> messages, IEnumerable<ResourceLink> links, LinkingProcessStatus status)
            : this(currentName, proposedName, null, messages, links, status)
        {
        }

        /// <summary>
        /// Stores every argument unchanged; no name is compared or checked here.
        /// </summary>
        public GetLinkingProcessBusinessResponseModel(string currentName, string proposedName, IdentityModel identity,
            IEnumerable<Message> messages, IEnumerable<ResourceLink> links, LinkingProcessStatus status)
        {
            CurrentName = currentName;
            ProposedName = proposedName;
            Identity = identity;
            Messages = messages;
            Links = links;
            Status = status;
        }
    }
}
