using System.Collections.Generic;

namespace pribeRel.Services.Api.Contract.Model.FacialVerification
{
    /// <summary>
    /// The started facial verification: the token and streaming address for the liveness check, and the link to validate it
    /// </summary>
    public class FacialVerificationProcessApiResponseModel : IResponseModel
    {
        public string Token { get; set; }

        public string StreamingURL { get; set; }

        public IEnumerable<AppMessage> Messages { get; set; }

        public IEnumerable<Link> Links { get; set; }

        /// <summary>
        /// Never throws, so Token and StreamingURL may be null or empty. Check them before starting
        /// the liveness check.
        /// </summary>
        public void Validate()
        {
        }
    }
}
