/*
 * Holds what the server returns when facial verification starts, and looks up the validation link
 * afresh on each read of ValidationLink.
 */
using System.Collections.Generic;
using System.Linq;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Common.Process;

namespace pribeRel.Business.Contract.Model.FacialVerification
{
    /// <summary>
    /// A started facial verification: the token and streaming URL of the liveness check, and the link to validate its result at.
    /// </summary>
    public class FacialVerificationProcessBusinessResponseModel : IBusinessResponseModel
    {
        public string Token { get; }

        public string StreamingURL { get; }

        public IEnumerable<Message> Messages { get; }

        public IEnumerable<ResourceLink> Links { get; }

        /// <summary>
        /// Picks the first link whose target is Next; when there is none it throws
        /// LinkNotFoundException with code LNK000001 instead of returning null, so callers need no
        /// null check. A null Links makes FirstOrDefault throw instead.
        /// </summary>
        public ResourceLink ValidationLink
        {
            get
            {
                var link = Links.FirstOrDefault(l => l.Target == TargetType.Next);

                if (link == null)
                {
                    throw new LinkNotFoundException(BusinessExceptionCode.LNK000001);
                }

                return link;
            }
        }

        public FacialVerificationProcessBusinessResponseModel(string token, string streamingURL,
            IEnumerable<Message> messages, IEnumerable<ResourceLink> links)
        {
            Token = token;
            StreamingURL = streamingURL;
            Messages = messages;
            Links = links;
        }
    }
}
