namespace pribeRel.Services.Api.Contract.Model.Poi.Register
{
    /// <summary>
    /// Starts a proof-of-identity process with the terms and conditions version the user accepted
    /// </summary>
    public class RegisterPOIRequestModel : ApiRequestModel
    {
        /// <summary>
        /// Carries the version text of the terms the user accepted.
        /// </summary>
        public string AcceptedVersion { get; set; }
    }
}
