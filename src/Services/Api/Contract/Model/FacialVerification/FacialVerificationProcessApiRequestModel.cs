namespace pribeRel.Services.Api.Contract.Model.FacialVerification
{
    /// <summary>
    /// Starts a facial verification with the user's consent
    /// </summary>
    public class FacialVerificationProcessApiRequestModel : ApiRequestModel
    {
        /// <summary>
        /// This is a bool, so it is false unless set, and false is sent too.
        /// </summary>
        public bool ConsentProvided { get; set; }
    }
}
