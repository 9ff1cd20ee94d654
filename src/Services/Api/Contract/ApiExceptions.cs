using System;
using System.Linq;

namespace pribeRel.Services.Api.Contract
{
    public enum InvalidApiResponseCode
    {
        Unauthenticated,
        Unauthorized,
        ResourceNotFound,
        Exception,
        Unknown,
        MethodNotAllowed,
        NotAcceptable,
        UnsupportedMediaType,
        ApiReturnedEmpty,
        DeadEnd,
        ResumableDeadEnd,
        ProcessFailed,
        UserDenied,
        Timeout,
        PollExceeded,
        EVENT_ALREADY_ACCEPTED,
        PROCESS_ALREADY_INITIATED
    }

    public class InvalidApiResponseException : Exception
    {
        public InvalidApiResponseCode Code { get; }

        public InvalidApiResponseException(InvalidApiResponseCode code) : base($"Invalid API response: {code}")
        {
            Code = code;
        }
    }

    /// <summary>
    /// The API answered with an error. The code is the one the error's first message names, when it names one, else the one of the HTTP status.
    /// </summary>
    public class ApiHttpException : Exception
    {
        public InvalidApiResponseCode Code { get; }

        public ApiErrorResponseModel Model { get; }

        public ApiHttpException(InvalidApiResponseCode code, ApiErrorResponseModel model) : base($"API error: {code}")
        {
            var messageCode = model?.Messages?.FirstOrDefault()?.Code;
            // Only a code that names a member replaces the HTTP one. Enum.TryParse also accepts
            // digits such as "3" and would map them by number; the int check rejects those.
            // Parsing is case-sensitive, and a null or unknown code keeps the HTTP code.
            Code = Enum.TryParse(messageCode, out InvalidApiResponseCode named) && !int.TryParse(messageCode, out _) ? named : code;
            Model = model;
        }
    }
}
