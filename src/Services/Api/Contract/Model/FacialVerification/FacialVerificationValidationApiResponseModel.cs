using System.Collections.Generic;

namespace pribeRel.Services.Api.Contract.Model.FacialVerification
{
    /// <summary>
    /// The validated facial verification and the link to the process that follows
    /// </summary>
    public class FacialVerificationValidationApiResponseModel : IResponseModel
    {
        public IEnumerable<AppMessage> Messages { get; set; }

        public IEnumerable<Link> Links { get; set; }

        /// <summary>
        /// Never throws, so Links may be null or lack the link to the next process.
        /// </summary>
        public void Validate()
        {
        }
    }
}
