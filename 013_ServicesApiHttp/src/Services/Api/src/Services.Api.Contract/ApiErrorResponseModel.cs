using System.Collections.Generic;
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
            if (Links == null && Messages == null)
                throw new InvalidApiResponseException(InvalidApiResponseCode.ApiReturnedEmpty);
        }
    }

    public class AppMessage
    {
        public string Code { get; set; }

        public string Title { get; set; }

        public string Description { get; set; }
    }
}
