using System.Collections.Generic;

namespace pribeRel.Services.Api.Contract.Model.Task
{
    /// <summary>
    /// A task the API runs in the background: its id, status and reason, the seconds to wait before checking it again (Eta),
    /// its messages and the links to check, cancel or follow it
    /// </summary>
    public class BaseTaskResponseModel : IResponseModel
    {
        public string Id { get; set; }

        public string Status { get; set; }

        public string Reason { get; set; }

        /// <summary>
        /// Eta counts whole seconds as an int, so a wait under one second cannot be expressed.
        /// </summary>
        public int Eta { get; set; }

        public IEnumerable<AppMessage> Messages { get; set; }

        public IEnumerable<Link> Links { get; set; }

        /// <summary>
        /// Validate checks nothing, so Messages and Links may arrive null.
        /// </summary>
        public void Validate()
        {
        }
    }
}
