/*
 * Declares a read-only repository contract that fetches a TResponse, wrapped in a BusinessResult,
 * from the address a ResourceLink carries.
 */
using pribeRel.Business.Contract;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Business.Contract.Model;
using System.Threading.Tasks;

namespace pribeRel.Business.Repository
{
    public interface IReadableRepository<TResponse> 
        where TResponse : class, IBusinessApiResponseModel
    {
        Task<BusinessResult<TResponse>> GetAsync(ResourceLink resourceLink);
    }
}
