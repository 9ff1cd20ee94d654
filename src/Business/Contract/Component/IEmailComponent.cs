/*
 * Submits a captured email asynchronously, returning a BusinessResult wrapping a
 * BusinessTaskResponseModel.
 */
using System.Threading.Tasks;
using pribeRel.Business.Contract.Model;

namespace pribeRel.Business.Contract.Component
{
    public interface IEmailComponent
    {
        Task<BusinessResult<BusinessTaskResponseModel>> SubmitEmailAsync(CaptureEmailModel model);
    }
}
