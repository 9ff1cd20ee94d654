namespace pribeRel.Services.Api.Contract.Model.Poi.Email
{
    /// <summary>
    /// The email address submitted to the proof-of-identity process
    /// </summary>
    public class EmailRequestModel : ApiRequestModel
    {
        /// <summary>
        /// Not checked here for form or emptiness.
        /// </summary>
        public string EmailAddress { get; set; }
    }
}
