/*
 * Reads or cancels the linking process; both return a GetLinkingProcessBusinessResponseModel
 * inside a BusinessResult.
 */
using System.Threading.Tasks;
using pribeRel.Business.Contract.Model;

namespace pribeRel.Business.Contract.Component
{
    public interface ILinkingProcessComponent
    {
        Task<BusinessResult<GetLinkingProcessBusinessResponseModel>> GetLinkingProcessAsync();
        Task<BusinessResult<GetLinkingProcessBusinessResponseModel>> CancelLinkingProcess();
    }
}
