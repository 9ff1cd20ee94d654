/*
 * Starts a Poi from a StartPoiModel, or reads it for an AuthenticationType. Both are async, each
 * wrapping its own response model in BusinessResult.
 */
using System.Threading.Tasks;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Business.Contract.Model;

namespace pribeRel.Business.Contract.Component
{
    public interface IPoiComponent
    {
        Task<BusinessResult<PoiResponseModel>> StartPoiAsync(StartPoiModel model);

        Task<BusinessResult<GetPoiBusinessResponseModel>> GetPoiAsync(AuthenticationType authenticationType);
    }
}
