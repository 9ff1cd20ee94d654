namespace pribeRel.Services.Api.Contract.Model
{
    /// <summary>
    /// A response whose body the app does not read (what counts is its status and Location)
    /// </summary>
    public class EmptyApiResponseModel : IResponseModel
    {
        /// <summary>
        /// Never throws, so any body or none passes.
        /// </summary>
        public void Validate()
        {
        }
    }
}
