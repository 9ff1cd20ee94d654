/*
 * Fetches the next inbound event or deletes a given one, both returning an InboundEventModel in a
 * BusinessResult.
 */
using System.Threading.Tasks;
using pribeRel.Business.Contract.Model;

namespace pribeRel.Business.Contract.Component
{
    public interface IEventComponent
    {
        Task<BusinessResult<InboundEventModel>> DeleteEventAsync(InboundEventModel model);

        Task<BusinessResult<InboundEventModel>> GetNextEventAsync();
    }
}
