namespace pribeRel.Services.Api.Contract.Model.Identity.Variation.UpdateEmail
{
    /// <summary>
    /// The new email address for the identity
    /// </summary>
    public class UpdateEmailRequestModel : ApiRequestModel
    {
        /// <summary>
        /// Not checked here for form or emptiness.
        /// </summary>
        public string EmailAddress { get; set; }
    }
}
