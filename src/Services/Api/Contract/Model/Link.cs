namespace pribeRel.Services.Api.Contract.Model
{
    /// <summary>
    /// A link to a resource of the API: where, with which method and credential, and what it leads to
    /// </summary>
    public class Link
    {
        public string Location { get; set; }

        public string Method { get; set; }

        /// <summary>
        /// Null when not sent; HasNextLink treats it like None.
        /// </summary>
        public AuthenticationType? AuthType { get; set; }

        /// <summary>
        /// HasNextLink compares this ignoring case, so "api" counts as "Api".
        /// </summary>
        public string TargetType { get; set; }
    }

    public enum AuthenticationType
    {
        None,
        Anonymous,
        APIKey,
        Bearer,
        Certificate,
        Credential,
        AccountAssured,
        Nonrepudiable,
        Repudiable
    }
}
