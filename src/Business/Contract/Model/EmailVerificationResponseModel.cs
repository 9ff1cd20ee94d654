/*
 * Extends PoiResponseModel, which receives the messages, links, process id and state, with two
 * strings from the email verification: the result of checking the code and a POI assurance token.
 */
using System.Collections.Generic;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Common.Process;

namespace pribeRel.Business.Contract.Model
{
    public class EmailVerificationResponseModel : PoiResponseModel
    {
        public string VerificationCodeResult { get; }

        public string PoiAssuranceToken { get; }

        public EmailVerificationResponseModel(IEnumerable<Message> messages, IEnumerable<ResourceLink> links,
            string processId, ProcessState status, string verificationCodeResult, string poiAssuranceToken)
            : base(messages, links, processId, status)
        {
            VerificationCodeResult = verificationCodeResult;
            PoiAssuranceToken = poiAssuranceToken;
        }
    }
}
