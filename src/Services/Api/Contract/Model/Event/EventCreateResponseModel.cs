using System.Collections.Generic;

namespace pribeRel.Services.Api.Contract.Model.Event
{
    /// <summary>
    /// The answer to a raised event
    /// </summary>
    public class EventCreateResponseModel : IResponseModel
    {
        public IEnumerable<AppMessage> Messages { get; set; }

        public IEnumerable<Link> Links { get; set; }

        /// <summary>
        /// Never throws, so Messages and Links may both be null.
        /// </summary>
        public void Validate()
        {
        }
    }
}
