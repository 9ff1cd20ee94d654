/*
 * Declares an asynchronous operation that turns an outbound event model into a wrapped business
 * result.
 */
using pribeRel.Business.Contract.Model;
using System.Threading.Tasks;

namespace pribeRel.Business.Contract.Component
{
    public interface IEventCreateComponent
    {
        Task<BusinessResult<EventCreateBusinessResponseModel>> CreateEventAsync(OutboundEventModel model);
    }
}
