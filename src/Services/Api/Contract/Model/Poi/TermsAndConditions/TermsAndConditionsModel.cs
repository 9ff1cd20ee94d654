namespace pribeRel.Services.Api.Contract.Model.Poi.TermsAndConditions
{
    /// <summary>
    /// Where the terms and conditions are and their version
    /// </summary>
    public class TermsAndConditionsModel
    {
        public string Url { get; set; }

        /// <summary>
        /// Version is kept as plain text; no format is assumed here.
        /// </summary>
        public string Version { get; set; }
    }
}
