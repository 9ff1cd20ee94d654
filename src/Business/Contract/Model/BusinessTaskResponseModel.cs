/*
 * Describes a background task on the server: its status, id, optional reason, messages and links,
 * and how long to wait before polling again. Two constructors accept that wait as text or as a
 * number; the text one parses it and chains to the numeric one, which stores every value
 * unchanged.
 */
using System.Collections.Generic;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Common.Process;

namespace pribeRel.Business.Contract.Model
{
    /// <summary>
    /// A task the server runs in the background; <see cref="Eta"/> is the number of seconds to wait before checking it again.
    /// </summary>
    public class BusinessTaskResponseModel : IBusinessResponseModel
    {
        public IEnumerable<ResourceLink> Links { get; }

        public IEnumerable<Message> Messages { get; }

        public int Eta { get; }

        public TaskStatus Status { get; }

        public string Id { get; }

        public TaskReason? Reason { get; }

        /// <summary>
        /// A null, empty or non-numeric eta such as "soon" fails int.TryParse and becomes 0
        /// seconds, while "30" becomes 30.
        /// </summary>
        public BusinessTaskResponseModel(IEnumerable<ResourceLink> links, IEnumerable<Message> messages, string eta,
            TaskStatus status, string id, TaskReason? reason)
            : this(links, messages, int.TryParse(eta, out var seconds) ? seconds : 0, status, id, reason)
        {
        }

        public BusinessTaskResponseModel(IEnumerable<ResourceLink> links, IEnumerable<Message> messages, int eta,
            TaskStatus status, string id, TaskReason? reason)
        {
            Links = links;
            Messages = messages;
            Eta = eta;
            Status = status;
            Id = id;
            Reason = reason;
        }
    }
}
