using System.Collections.Generic;

namespace pribeRel.Services.Api.Contract.Model.Identity.Variation
{
    /// <summary>
    /// The changes (variations) the identity can start, as links
    /// </summary>
    public class VariationsResponseModel : IResponseModel
    {
        public IEnumerable<AppMessage> Messages { get; set; }

        public IEnumerable<Link> Links { get; set; }

        /// <summary>
        /// Never throws. With no links, no variation can be started.
        /// </summary>
        public void Validate()
        {
        }
    }
}
