/*
 * Holds the outcome of a create request as read-only values set once.
 */
using EnsureThat;

namespace pribeRel.Services.Crypto.Contract.Model
{
    public class CreateResult
    {
        /// <summary>
        /// The PKCS#10 certificate signing request, base64 encoded
        /// </summary>
        public string P10base64 { get; }

        public string RequestId { get; }

        public CreateResult(string p10base64, string requestId)
        {
            // The signing request must be non-blank or EnsureThat throws. RequestId may be null or
            // empty.
            EnsureArg.IsNotNullOrWhiteSpace(p10base64, nameof(p10base64));
            P10base64 = p10base64;
            RequestId = requestId;
        }
    }
}
