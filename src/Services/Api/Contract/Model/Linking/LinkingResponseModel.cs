using System.Collections.Generic;

namespace pribeRel.Services.Api.Contract.Model.Linking
{
    /// <summary>
    /// The name-linking process: the current and proposed names, the identity's name and the process status
    /// </summary>
    public class LinkingResponseModel : IResponseModel
    {
        public string CurrentName { get; set; }

        public string ProposedName { get; set; }

        public IdentityDetail IdentityDetail { get; set; }

        public IEnumerable<AppMessage> Messages { get; set; }

        public IEnumerable<Link> Links { get; set; }

        /// <summary>
        /// Status is free text, not an enum, so an unknown value never fails reading.
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        /// Never throws.
        /// </summary>
        public void Validate()
        {
        }
    }
}
