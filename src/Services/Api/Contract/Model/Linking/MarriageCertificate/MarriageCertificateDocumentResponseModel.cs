using pribeRel.Services.Api.Contract.Model.Poi;

namespace pribeRel.Services.Api.Contract.Model.Linking.MarriageCertificate
{
    /// <summary>
    /// The process after the marriage certificate was verified
    /// </summary>
    public class MarriageCertificateDocumentResponseModel : PoiResponseModel
    {
    }
}
