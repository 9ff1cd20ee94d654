using System;
using System.Collections.Generic;
using System.Linq;
using pribeRel.Services.Api.Contract.Model;

namespace pribeRel.Services.Api.Contract
{
    /// <summary>
    /// The body of a response that reports an error: its messages and the links the app may follow from it
    /// </summary>
    public class ApiErrorResponseModel : IResponseModel
    {
        public IEnumerable<Link> Links { get; set; }

        public IEnumerable<AppMessage> Messages { get; set; }

        public void Validate()
        {
            // Only both missing counts as empty. Links without messages, messages without links,
            // or empty collections all pass.
            if (Links == null && Messages == null)
                throw new InvalidApiResponseException(InvalidApiResponseCode.ApiReturnedEmpty);
        }

        /// <summary>
        /// The first message of type "error", or null when there is none
        /// </summary>
        public AppMessage GetFirstErrorMessage()
        {
            return Messages?.FirstOrDefault(message => "error".Equals(message.Type, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Whether the error leaves a way on: a link to the API that asks for an authentication
        /// </summary>
        public bool HasNextLink()
        {
            // A link counts only if TargetType is "Api" in any case and AuthType is set to
            // something other than None; a null AuthType never counts.
            return Links != null && Links.Any(link => "Api".Equals(link.TargetType, StringComparison.OrdinalIgnoreCase) && link.AuthType != null && link.AuthType != AuthenticationType.None);
        }
    }

    public class AppMessage
    {
        public string Code { get; set; }

        public string Type { get; set; }

        public string Title { get; set; }

        public string Description { get; set; }
    }
}
