using System.Collections.Generic;

namespace pribeRel.Business.Contract.Common.Process
{
    /// <summary>
    /// The proof-of-identity process of the current session: its id, state, strength and the links the server offers next.
    /// </summary>
    public class Process : IProcess
    {
        /// <summary>
        /// Null until it is set.
        /// </summary>
        public string ProcessId { get; set; }

        public ProcessState ProcessState { get; set; }

        /// <summary>
        /// Created once per Process and never replaced; it starts empty, never null.
        /// </summary>
        public IEnumerable<ResourceLink> CurrentLinks { get; } = new List<ResourceLink>();

        public string CurrentResource { get; set; }

        public IdentityProofingLevel ProcessIPLevel { get; set; }
    }
}
