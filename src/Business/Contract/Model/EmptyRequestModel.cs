namespace pribeRel.Business.Contract.Model
{
    /// <summary>
    /// The body of a request that carries nothing.
    /// </summary>
    public class EmptyRequestModel
    {
    }
}
