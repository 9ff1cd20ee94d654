/*
 * Creates an email variation process asynchronously, and extracts a ResourceLink from that call's
 * BusinessResult.
 */
using System.Threading.Tasks;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Business.Contract.Model;

namespace pribeRel.Business.Contract.Component
{
    public interface IVariationsComponent
    {
        Task<BusinessResult<VariationResponseModel>> CreateEmailVariationProcessAsync();

        ResourceLink GetResourceLink(BusinessResult<VariationResponseModel> result);
    }
}
