using pribeRel.Business.Contract.Common.Process;
using System.Collections.Generic;

namespace pribeRel.Business.Identity
{
    /// <summary>
    /// Contract only; implementations decide how the links map to identity variations.
    /// </summary>
    public interface IIdentityManager
    {
        /// <summary>
        /// update the current runtime identity variations
        /// </summary>
        /// <param name="resourceLinks">service links</param>
        void UpdateVariations(IEnumerable<ResourceLink> resourceLinks);
    }
}
