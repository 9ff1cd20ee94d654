/*
 * Holds the links and messages of a variation and requires at least one link. Messages are stored
 * unchecked.
 */
using System.Collections.Generic;
using System.Linq;
using EnsureThat;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Common.Process;

namespace pribeRel.Business.Contract.Model
{
    public class VariationResponseModel : IBusinessResponseModel, IBusinessApiResponseModel
    {
        public IEnumerable<ResourceLink> Links { get; }
        public IEnumerable<Message> Messages { get; }

        public VariationResponseModel(IEnumerable<ResourceLink> links, IEnumerable<Message> messages)
        {
            // Copies links to a list only to count it, throwing when the count is below 1. Because
            // ToList runs on links, a null links argument also throws here. The original sequence
            // is stored, not the list.
            EnsureArg.IsGte(links.ToList().Count, 1);

            Links = links;
            Messages = messages;
        }

    }
}
