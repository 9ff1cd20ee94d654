/*
 * The mutable state of a proof-of-identity process: its id, state, current resource and proofing
 * level. The offered links can only be read through this interface.
 */
using System.Collections.Generic;

namespace pribeRel.Business.Contract.Common.Process
{
    public interface IProcess
    {
        string ProcessId { get; set; }

        ProcessState ProcessState { get; set; }

        IEnumerable<ResourceLink> CurrentLinks { get; }

        string CurrentResource { get; set; }

        IdentityProofingLevel ProcessIPLevel { get; set; }
    }
}
