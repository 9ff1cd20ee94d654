using System.Collections.Generic;

namespace pribeRel.Services.Api.Contract.Model.Identity.Variation
{
    /// <summary>
    /// A variation just started and the links to go on with it
    /// </summary>
    public class VariationResponseModel : IResponseModel
    {
        public IEnumerable<Link> Links { get; set; }

        public IEnumerable<AppMessage> Messages { get; set; }

        /// <summary>
        /// Never throws, even when Links is null or empty.
        /// </summary>
        public void Validate()
        {
        }
    }
}
