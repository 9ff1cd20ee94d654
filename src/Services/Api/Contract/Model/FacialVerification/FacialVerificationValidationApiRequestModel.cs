namespace pribeRel.Services.Api.Contract.Model.FacialVerification
{
    /// <summary>
    /// Submits the token of the liveness check for validation
    /// </summary>
    public class FacialVerificationValidationApiRequestModel : ApiRequestModel
    {
        /// <summary>
        /// Not checked here; null is sent as JSON null by default.
        /// </summary>
        public string ValidationToken { get; set; }
    }
}
