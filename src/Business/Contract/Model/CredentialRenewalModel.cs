/*
 * Holds the P10 value and correlation id for a credential renewal. Both are required to be
 * non-empty strings.
 */
using EnsureThat;

namespace pribeRel.Business.Contract.Model
{
    public class CredentialRenewalModel
    {
        public string P10 { get; }

        public string CorrelationId { get; }

        public CredentialRenewalModel(string p10, string correlationId)
        {
            EnsureArg.IsNotNullOrEmpty(p10);
            EnsureArg.IsNotNullOrEmpty(correlationId);

            P10 = p10;
            CorrelationId = correlationId;
        }
    }
}
