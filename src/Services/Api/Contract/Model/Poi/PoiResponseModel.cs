using System.Collections.Generic;

namespace pribeRel.Services.Api.Contract.Model.Poi
{
    /// <summary>
    /// A step of the proof-of-identity process: the process, its state, messages and the links that lead on
    /// </summary>
    public class PoiResponseModel : IResponseModel
    {
        public IEnumerable<AppMessage> Messages { get; set; }

        public IEnumerable<Link> Links { get; set; }

        public string ProcessId { get; set; }

        public string Status { get; set; }

        /// <summary>
        /// Validate checks nothing, so Messages, Links, ProcessId and Status may each arrive null.
        /// </summary>
        public void Validate()
        {
        }
    }
}
