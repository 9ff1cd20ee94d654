/*
 * Response to creating an event, holding only the messages and links of IBusinessResponseModel;
 * the constructor takes messages first, then links, and stores both unchanged.
 */
using System.Collections.Generic;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Common.Process;

namespace pribeRel.Business.Contract.Model
{
    public class EventCreateBusinessResponseModel : IBusinessResponseModel
    {
        public IEnumerable<Message> Messages { get; }

        public IEnumerable<ResourceLink> Links { get; }

        public EventCreateBusinessResponseModel(IEnumerable<Message> messages, IEnumerable<ResourceLink> links)
        {
            Messages = messages;
            Links = links;
        }
    }
}
