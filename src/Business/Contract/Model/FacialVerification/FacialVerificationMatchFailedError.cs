using System.Collections.Generic;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Common.Process;

namespace pribeRel.Business.Contract.Model.FacialVerification
{
    /// <summary>
    /// The face did not match the photo of the document.
    /// </summary>
    public class FacialVerificationMatchFailedError : BusinessErrorModel
    {
        /// <summary>
        /// Only the type differs; ErrorMessage and the other members come from BusinessErrorModel.
        /// </summary>
        public FacialVerificationMatchFailedError(IEnumerable<Message> messages, IEnumerable<ResourceLink> links) : base(messages, links)
        {
        }
    }
}
