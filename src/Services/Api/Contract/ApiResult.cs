/*
 * Wraps the outcome of an API call: its status and location, plus either the resource that was
 * read or the error body. Success depends only on whether an error body is present, not on
 * ResourceStatus.
 */
using pribeRel.Services.Log.Contract;

namespace pribeRel.Services.Api.Contract
{
    public class ApiResult<T>
    {
        public ResourceStatus ResourceStatus { get; }

        public string ResourceLocation { get; }

        public T Resource { get; }

        public ApiErrorResponseModel Error { get; }

        /// <summary>
        /// A ValidationError status built without an error model still counts as successful, and so
        /// does the error constructor when it is given null.
        /// </summary>
        public bool IsSuccessful => Error == null;

        public ApiResult(ResourceStatus resourceStatus, string resourceLocation)
        {
            ResourceStatus = resourceStatus;
            ResourceLocation = resourceLocation;
        }

        /// <summary>
        /// Resource stays at its default, which is null for reference types.
        /// </summary>
        public ApiResult(ResourceStatus resourceStatus, string resourceLocation, ApiErrorResponseModel error)
            : this(resourceStatus, resourceLocation)
        {
            Error = error;
        }

        public ApiResult(ResourceStatus resourceStatus, string resourceLocation, T resource)
            : this(resourceStatus, resourceLocation)
        {
            Resource = resource;
        }

        /// <summary>
        /// Only the status and location are logged; the resource and the error body are not.
        /// </summary>
        public void Log(ILogger logger)
        {
            logger.Debug($"API result {ResourceStatus} {ResourceLocation}");
        }
    }

    public enum ResourceStatus
    {
        Success,
        Created,
        Accepted,
        NoContent,
        ValidationError,
        Unauthenticated,
        Unauthorized,
        ResourceNotFound,
        Exception,
        MethodNotAllowed,
        NotAcceptable,
        UnsupportedMediaType,
        Unknown,
        FatalFailure,
        FailResponse,
        IssueRequired,
        NoActionRequired,
        NfcTaskRequired
    }
}
