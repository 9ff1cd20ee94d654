namespace pribeRel.Services.Api.Contract.Model.Identity.Variation.UpdateEmail
{
    /// <summary>
    /// The code sent to the new email address, submitted to verify it
    /// </summary>
    public class VerifyUpdateEmailRequestModel : ApiRequestModel
    {
        /// <summary>
        /// Sent along with the code; neither is checked here.
        /// </summary>
        public string EmailAddress { get; set; }

        public string VerificationCode { get; set; }
    }
}
