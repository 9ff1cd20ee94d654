/*
 * Fetches the terms and conditions asynchronously, wrapped in a BusinessResult.
 */
using System.Threading.Tasks;
using pribeRel.Business.Contract.Model;

namespace pribeRel.Business.Contract.Component
{
    public interface ITermsAndConditionsComponent
    {
        Task<BusinessResult<TermsAndConditionsBusinessResponseModel>> GetTermsAndConditionsAsync();
    }
}
