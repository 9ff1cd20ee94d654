using pribeRel.Business.Contract.Common.Process;

namespace pribeRel.Business.Contract.Common.Session
{
    /// <summary>
    /// The person an authentication context stands for.
    /// </summary>
    public interface INorriNexPrincipal
    {
        bool HasSystemIdentity { get; }

        IdentityProofingLevel IPLevel { get; }

        /// <summary>
        /// Carries the variations; an updated context keeps them when it replaces the names.
        /// </summary>
        PribeRelentity PribeRelentity { get; }
    }
}
