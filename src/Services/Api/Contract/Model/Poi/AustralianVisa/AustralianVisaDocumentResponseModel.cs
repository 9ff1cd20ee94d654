namespace pribeRel.Services.Api.Contract.Model.Poi.AustralianVisa
{
    /// <summary>
    /// The proof-of-identity process after the Australian visa was verified
    /// </summary>
    public class AustralianVisaDocumentResponseModel : PoiResponseModel
    {
    }
}
