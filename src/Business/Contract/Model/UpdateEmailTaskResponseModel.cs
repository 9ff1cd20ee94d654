/*
 * Models a task response that names three links by target: CancelLink for Cancel, ResendLink for
 * Clone and SubmitLink for Next. Each is looked up again on every read and is null when absent,
 * unlike the event models' link properties, which throw.
 */
using System.Collections.Generic;
using System.Linq;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Common.Process;

namespace pribeRel.Business.Contract.Model
{
    public class UpdateEmailTaskResponseModel : BusinessTaskResponseModel
    {
        public ResourceLink CancelLink => Links.FirstOrDefault(x => x.Target == TargetType.Cancel);

        public ResourceLink ResendLink => Links.FirstOrDefault(x => x.Target == TargetType.Clone);

        public ResourceLink SubmitLink => Links.FirstOrDefault(x => x.Target == TargetType.Next);

        public UpdateEmailTaskResponseModel(IEnumerable<ResourceLink> links, IEnumerable<Message> messages, string eta,
            TaskStatus status, string id, TaskReason? reason)
            : base(links, messages, eta, status, id, reason)
        {
        }
    }
}
