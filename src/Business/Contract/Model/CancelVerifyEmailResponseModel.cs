/*
 * Response to cancelling an email verification, holding its messages and links; SubmitEmailLink
 * picks the first link whose target is Next.
 */
using System.Collections.Generic;
using System.Linq;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Common.Process;

namespace pribeRel.Business.Contract.Model
{
    public class CancelVerifyEmailResponseModel : IBusinessResponseModel
    {
        public IEnumerable<ResourceLink> Links { get; }

        public IEnumerable<Message> Messages { get; }

        /// <summary>
        /// Returns null when no link targets Next, and throws if Links is null.
        /// </summary>
        public ResourceLink SubmitEmailLink => Links.FirstOrDefault(x => x.Target == TargetType.Next);

        public CancelVerifyEmailResponseModel(IEnumerable<ResourceLink> links, IEnumerable<Message> messages)
        {
            Links = links;
            Messages = messages;
        }
    }
}
