/*
 * Carries the credential token, the P7 value and the follow-on resource links that come back from
 * issuing a credential statement. Each link is exposed through a Has property that returns a bool
 * and a matching getter that throws. Callers can test with a Has property first and read the
 * getter only when it is true, which avoids a LinkNotFoundException.
 */
using System.Collections.Generic;
using System.Linq;
using EnsureThat;
using pribeRel.Business.Contract.Common.Process;

namespace pribeRel.Business.Contract.Model
{
    public class CredentialIssueStatementResponseModel : IBusinessApiResponseModel
    {
        public string CredentialToken { get; }

        public string P7 { get; }

        public IEnumerable<ResourceLink> Links { get; }

        public CredentialIssueStatementResponseModel(string credentialToken, string p7, IEnumerable<ResourceLink> links)
        {
            // Null or empty strings fail here, so both string properties always hold text.
            EnsureArg.IsNotNullOrEmpty(credentialToken);
            EnsureArg.IsNotNullOrEmpty(p7);

            CredentialToken = credentialToken;
            P7 = p7;
            Links = links;
        }

        /// <summary>
        /// This pairs with CreateCredentialRenewalLink, and both match on TargetType.Next.
        /// </summary>
        public bool HasCreateCredentialRenewalLink =>
            Links.Any(l => l.Target == TargetType.Next);

        /// <summary>
        /// Returns the first link targeting Next. When none exists it throws LNK000001, so callers
        /// should check HasCreateCredentialRenewalLink first.
        /// </summary>
        public ResourceLink CreateCredentialRenewalLink {
            get {
                var result = Links.FirstOrDefault(l => l.Target ==
                                                       TargetType.Next);

                if (result == null) {
                    throw new LinkNotFoundException(BusinessExceptionCode.LNK000001);
                }

                return result;
            }
        }

        /// <summary>
        /// This pairs with DeleteCredentialLink, and both match on TargetType.OldCredential.
        /// </summary>
        public bool HasDeleteCredentialLink =>
            Links.Any(l => l.Target == TargetType.OldCredential);

        public ResourceLink DeleteCredentialLink {
            get {
                var result = Links.FirstOrDefault(l => l.Target ==
                                                       TargetType.OldCredential);

                if (result == null) {
                    throw new LinkNotFoundException(BusinessExceptionCode.LNK000001);
                }

                return result;
            }
        }
    }
}
