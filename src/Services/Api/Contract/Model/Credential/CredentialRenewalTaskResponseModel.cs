using pribeRel.Services.Api.Contract.Model.Task;

namespace pribeRel.Services.Api.Contract.Model.Credential
{
    /// <summary>
    /// The task a credential renewal starts when it needs an NFC step
    /// </summary>
    public class CredentialRenewalTaskResponseModel : BaseTaskResponseModel
    {
    }
}
