namespace pribeRel.Services.Api.Contract.Model.Poi.BirthCertificate
{
    /// <summary>
    /// The proof-of-identity process after the birth certificate was verified
    /// </summary>
    public class BirthCertificateDocumentResponseModel : PoiResponseModel
    {
    }
}
