using System.Threading.Tasks;

namespace pribeRel.Services.Api.Contract
{
    public interface IApiService
    {
        Task<ApiResult<T>> SendAsync<I, T>(IApiRequest<I> apiRequest)
            where I : ApiRequestModel
            where T : class, IResponseModel;
    }

    /// <summary>
    /// Covariant (out), so a request of a derived model can be passed where one of a base model is
    /// expected.
    /// </summary>
    public interface IApiRequest<out I> where I : ApiRequestModel
    {
    }

    /// <summary>
    /// The base of every model sent to the API
    /// </summary>
    public class ApiRequestModel
    {
    }

    /// <summary>
    /// A model read from the API; Validate throws when the model can't be used
    /// </summary>
    public interface IResponseModel
    {
        void Validate();
    }

    /// <summary>
    /// The raw text of a response
    /// </summary>
    public class StringResponseModel : IResponseModel
    {
        public string Data { get; }

        public StringResponseModel(string data)
        {
            Data = data;
        }

        /// <summary>
        /// Raw text is never rejected, even when null or empty.
        /// </summary>
        public void Validate()
        {
        }
    }
}
