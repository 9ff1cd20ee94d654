namespace pribeRel.Services.Api.Contract.Model.Poi.GetPoi
{
    /// <summary>
    /// The proof-of-identity process: the terms and conditions version accepted and the identity strength reached
    /// </summary>
    public class GetPoiResponseModel : PoiResponseModel
    {
        public string AcceptedTermsAndConditionsVersion { get; set; }

        /// <summary>
        /// A plain string, not an enum; no levels are checked here.
        /// </summary>
        public string Strength { get; set; }
    }
}
