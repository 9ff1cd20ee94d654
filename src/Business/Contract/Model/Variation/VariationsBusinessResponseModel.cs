using System.Collections.Generic;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Common.Process;

namespace pribeRel.Business.Contract.Model.Variation
{
    /// <summary>
    /// The variations (changes of identity details) the server offers, as links.
    /// </summary>
    public class VariationsBusinessResponseModel : IBusinessResponseModel
    {
        public IEnumerable<Message> Messages { get; }

        public IEnumerable<ResourceLink> Links { get; }

        /// <summary>
        /// Both collections are stored as given, without null checks; the mapper passes the
        /// server's converted messages and links straight in.
        /// </summary>
        public VariationsBusinessResponseModel(IEnumerable<Message> messages, IEnumerable<ResourceLink> links)
        {
            Messages = messages;
            Links = links;
        }
    }
}
