namespace pribeRel.Business.Contract.Model
{
    /// <summary>
    /// A successful response that carries nothing.
    /// </summary>
    public class EmptyBusinessResponseModel : IBusinessApiResponseModel
    {
    }
}
