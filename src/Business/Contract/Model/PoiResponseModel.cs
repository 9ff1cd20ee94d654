/*
 * Serves as the shared base for the document and personal details responses here. It holds
 * messages, links, process id and process state, all read-only after construction, and implements
 * both response interfaces for its subclasses. No argument is validated, so null sequences pass
 * through.
 */
using System.Collections.Generic;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Common.Process;

namespace pribeRel.Business.Contract.Model
{
    public class PoiResponseModel : IBusinessResponseModel, IBusinessApiResponseModel
    {
        public IEnumerable<Message> Messages { get; }

        public IEnumerable<ResourceLink> Links { get; }

        public string ProcessId { get; }

        public ProcessState Status { get; }

        public PoiResponseModel(IEnumerable<Message> messages, IEnumerable<ResourceLink> links, string processId, ProcessState status)
        {
            Messages = messages;
            Links = links;
            ProcessId = processId;
            Status = status;
        }
    }
}
