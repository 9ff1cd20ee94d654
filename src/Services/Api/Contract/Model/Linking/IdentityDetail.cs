namespace pribeRel.Services.Api.Contract.Model.Linking
{
    /// <summary>
    /// The name of the identity
    /// </summary>
    public class IdentityDetail
    {
        public string FirstName { get; set; }

        /// <summary>
        /// Nothing here is required, and any part may be null.
        /// </summary>
        public string MiddleName { get; set; }

        public string LastName { get; set; }
    }
}
