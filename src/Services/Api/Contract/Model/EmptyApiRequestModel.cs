namespace pribeRel.Services.Api.Contract.Model
{
    /// <summary>
    /// A request that sends nothing but its link
    /// </summary>
    public class EmptyApiRequestModel : ApiRequestModel
    {
    }
}
