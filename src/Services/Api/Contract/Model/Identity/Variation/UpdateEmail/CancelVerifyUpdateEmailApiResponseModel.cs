using System.Collections.Generic;

namespace pribeRel.Services.Api.Contract.Model.Identity.Variation.UpdateEmail
{
    /// <summary>
    /// The email update after its verification was cancelled
    /// </summary>
    public class CancelVerifyUpdateEmailApiResponseModel : IResponseModel
    {
        public IEnumerable<AppMessage> Messages { get; set; }

        public IEnumerable<Link> Links { get; set; }

        /// <summary>
        /// Never throws, so a body with neither messages nor links is accepted.
        /// </summary>
        public void Validate()
        {
        }
    }
}
