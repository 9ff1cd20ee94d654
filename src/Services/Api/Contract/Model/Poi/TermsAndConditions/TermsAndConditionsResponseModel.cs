namespace pribeRel.Services.Api.Contract.Model.Poi.TermsAndConditions
{
    /// <summary>
    /// The current terms and conditions
    /// </summary>
    public class TermsAndConditionsResponseModel : IResponseModel
    {
        public TermsAndConditionsModel TermsAndConditions { get; set; }

        /// <summary>
        /// Validate checks nothing, so a missing TermsAndConditions arrives as null.
        /// </summary>
        public void Validate()
        {
        }
    }
}
