/*
 * Response to verifying an updated email address, carrying only the messages and links of
 * IBusinessResponseModel, stored as given, so either may be null.
 */
using System.Collections.Generic;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Common.Process;

namespace pribeRel.Business.Contract.Model
{
    public class CaptureVerifyUpdateEmailResponseModel : IBusinessResponseModel
    {
        public IEnumerable<ResourceLink> Links { get; }

        public IEnumerable<Message> Messages { get; }

        public CaptureVerifyUpdateEmailResponseModel(IEnumerable<ResourceLink> links, IEnumerable<Message> messages)
        {
            Links = links;
            Messages = messages;
        }
    }
}
