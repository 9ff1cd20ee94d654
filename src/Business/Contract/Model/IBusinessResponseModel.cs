/*
 * Adds sequences of Messages and ResourceLink Links to the IBusinessApiResponseModel contract.
 */
using System.Collections.Generic;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Common.Process;

namespace pribeRel.Business.Contract.Model
{
    public interface IBusinessResponseModel : IBusinessApiResponseModel
    {
        IEnumerable<Message> Messages { get; }
        IEnumerable<ResourceLink> Links { get; }
    }
}
