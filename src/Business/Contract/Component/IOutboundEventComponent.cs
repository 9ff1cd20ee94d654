/*
 * Creates an outbound event asynchronously, returning an EventCreateBusinessResponseModel inside a
 * BusinessResult.
 */
using System.Threading.Tasks;
using pribeRel.Business.Contract.Model;

namespace pribeRel.Business.Contract.Component
{
    public interface IOutboundEventComponent
    {
        Task<BusinessResult<EventCreateBusinessResponseModel>> CreateEventAsync(OutboundEventModel model);
    }
}
