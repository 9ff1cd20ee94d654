/*
 * Marks the out-of-attempts case as its own BusinessErrorModel type so it can be told apart by
 * type; ErrorMessage and both lists behave exactly as in the base class.
 */
using System.Collections.Generic;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Common.Process;

namespace pribeRel.Business.Contract.Model.FacialVerification
{
    /// <summary>
    /// No attempts at facial verification are left.
    /// </summary>
    public class FacialVerificationMaxAttemptsError : BusinessErrorModel
    {
        public FacialVerificationMaxAttemptsError(IEnumerable<Message> messages, IEnumerable<ResourceLink> links) : base(messages, links)
        {
        }
    }
}
