using pribeRel.Services.Api.Contract.Model.Task;

namespace pribeRel.Services.Api.Contract.Model.Credential
{
    /// <summary>
    /// The task that issues a credential
    /// </summary>
    public class CredentialTaskResponseModel : BaseTaskResponseModel
    {
    }
}
