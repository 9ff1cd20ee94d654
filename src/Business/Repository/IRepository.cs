/*
 * Extends the readable repository with create and delete operations, each addressed by a
 * ResourceLink and each returning a BusinessResult that wraps a TResponse.
 */
using pribeRel.Business.Contract;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Business.Contract.Model;
using System.Threading.Tasks;

namespace pribeRel.Business.Repository
{
    public interface IRepository<TRequest, TResponse>
        : IReadableRepository<TResponse>
        where TRequest : class
        where TResponse : class, IBusinessApiResponseModel
    {
        Task<BusinessResult<TResponse>> CreateAsync(TRequest model, ResourceLink resourceLink);
        Task<BusinessResult<TResponse>> DeleteAsync(ResourceLink resourceLink);
    }
}
