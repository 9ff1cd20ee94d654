namespace pribeRel.Services.Api.Contract.Model.Poi.Passport
{
    /// <summary>
    /// The proof-of-identity process after the passport was verified
    /// </summary>
    public class PassportDocumentResponseModel : PoiResponseModel
    {
    }
}
