namespace pribeRel.Services.Api.Contract.Model.Poi.EmailVerification
{
    /// <summary>
    /// The code sent to the email address, submitted to verify it
    /// </summary>
    public class EmailVerificationRequestModel : ApiRequestModel
    {
        /// <summary>
        /// Sent with the code; neither is checked here.
        /// </summary>
        public string EmailAddress { get; set; }

        public string VerificationCode { get; set; }
    }
}
