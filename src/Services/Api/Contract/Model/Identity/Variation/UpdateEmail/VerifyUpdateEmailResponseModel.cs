using System.Collections.Generic;

namespace pribeRel.Services.Api.Contract.Model.Identity.Variation.UpdateEmail
{
    /// <summary>
    /// The outcome of verifying the new email address
    /// </summary>
    public class VerifyUpdateEmailResponseModel : IResponseModel
    {
        public IEnumerable<AppMessage> Messages { get; set; }

        public IEnumerable<Link> Links { get; set; }

        /// <summary>
        /// Never throws. The outcome lies in Messages and Links, and either may be null.
        /// </summary>
        public void Validate()
        {
        }
    }
}
