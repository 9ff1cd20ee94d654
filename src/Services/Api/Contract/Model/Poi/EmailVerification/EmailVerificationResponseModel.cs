namespace pribeRel.Services.Api.Contract.Model.Poi.EmailVerification
{
    /// <summary>
    /// The outcome of the email verification and the assurance token it earned
    /// </summary>
    public class EmailVerificationResponseModel : PoiResponseModel
    {
        /// <summary>
        /// A plain string, so any result value reads without error.
        /// </summary>
        public string VerificationCodeResult { get; set; }

        public string PoiAssuranceToken { get; set; }
    }
}
