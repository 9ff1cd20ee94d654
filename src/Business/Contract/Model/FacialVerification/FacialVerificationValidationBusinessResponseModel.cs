/*
 * Keeps the messages and links of a validated facial verification and finds the next process link
 * on demand.
 */
using System.Collections.Generic;
using System.Linq;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Common.Process;

namespace pribeRel.Business.Contract.Model.FacialVerification
{
    /// <summary>
    /// A validated facial verification and the link to the process it leads on to.
    /// </summary>
    public class FacialVerificationValidationBusinessResponseModel : IBusinessResponseModel
    {
        public IEnumerable<Message> Messages { get; }

        public IEnumerable<ResourceLink> Links { get; }

        /// <summary>
        /// Despite its Get prefix this is a property, evaluated anew on each read: it returns the
        /// first link targeting Next, or throws LinkNotFoundException with LNK000001 when there is
        /// none.
        /// </summary>
        public ResourceLink GetNextProcessLink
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

        public FacialVerificationValidationBusinessResponseModel(IEnumerable<Message> messages, IEnumerable<ResourceLink> links)
        {
            Messages = messages;
            Links = links;
        }
    }
}
