/*
 * Reports the result of a Medicare details step by passing messages, links, process id and state
 * unchanged to PoiResponseModel, adding no members of its own.
 */
using System.Collections.Generic;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Common.Process;

namespace pribeRel.Business.Contract.Model
{
    public class MedicareDetailsBusinessResponseModel : PoiResponseModel
    {
        public MedicareDetailsBusinessResponseModel(IEnumerable<Message> messages, IEnumerable<ResourceLink> links, string processId, ProcessState status) : base(messages, links, processId, status)
        {
        }
    }
}
