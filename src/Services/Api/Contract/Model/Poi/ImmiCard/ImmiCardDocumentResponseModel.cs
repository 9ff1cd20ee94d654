namespace pribeRel.Services.Api.Contract.Model.Poi.ImmiCard
{
    /// <summary>
    /// The proof-of-identity process after the ImmiCard was verified
    /// </summary>
    public class ImmiCardDocumentResponseModel : PoiResponseModel
    {
    }
}
