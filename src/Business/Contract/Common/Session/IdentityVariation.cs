using pribeRel.Business.Contract.Common.Process;

namespace pribeRel.Business.Contract.Common.Session
{
    /// <summary>
    /// A change of identity details the server offers, reached through its link.
    /// </summary>
    public abstract class IdentityVariation
    {
        public ResourceLink Link { get; }

        /// <summary>
        /// Protected, so only a concrete kind such as EmailIdentityVariation can be created.
        /// </summary>
        protected IdentityVariation(ResourceLink link)
        {
            Link = link;
        }
    }
}
