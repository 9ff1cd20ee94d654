using pribeRel.Services.Api.Contract.Model.Task;

namespace pribeRel.Services.Api.Contract.Model.Identity.Variation.UpdateEmail
{
    /// <summary>
    /// The task that verifies the new email address
    /// </summary>
    public class UpdateEmailResponseModel : BaseTaskResponseModel
    {
    }
}
