namespace pribeRel.Services.Api.Contract.Model.Task
{
    /// <summary>
    /// The task started by a document or email submission
    /// </summary>
    public class TaskResponseModel : BaseTaskResponseModel
    {
    }
}
