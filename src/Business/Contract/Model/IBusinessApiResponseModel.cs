namespace pribeRel.Business.Contract.Model
{
    /// <summary>
    /// A model a repository returns from the API.
    /// </summary>
    public interface IBusinessApiResponseModel
    {
    }
}
