/*
 * Extends PoiResponseModel, which takes the messages, links, process id and state, with the
 * version of the terms and conditions accepted and the IdentityProofingLevel reached, both stored
 * as given.
 */
using System.Collections.Generic;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Common.Process;

namespace pribeRel.Business.Contract.Model
{
    public class GetPoiBusinessResponseModel : PoiResponseModel
    {
        public string AcceptedTermsAndConditionsVersion { get; }

        public IdentityProofingLevel Strength { get; }

        public GetPoiBusinessResponseModel(string acceptedTermsAndConditionsVersion, IdentityProofingLevel strength,
            IEnumerable<Message> messages, IEnumerable<ResourceLink> links, string processId, ProcessState status)
            : base(messages, links, processId, status)
        {
            AcceptedTermsAndConditionsVersion = acceptedTermsAndConditionsVersion;
            Strength = strength;
        }
    }
}
