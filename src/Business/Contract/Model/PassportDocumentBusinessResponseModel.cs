/*
 * Reports the result of a passport document step by passing messages, links, process id and state
 * unchanged to PoiResponseModel, adding no members.
 */
using System.Collections.Generic;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Common.Process;

namespace pribeRel.Business.Contract.Model
{
    public class PassportDocumentBusinessResponseModel : PoiResponseModel
    {
        public PassportDocumentBusinessResponseModel(IEnumerable<Message> messages, IEnumerable<ResourceLink> links, string processId, ProcessState status) : base(messages, links, processId, status)
        {
        }
    }
}
