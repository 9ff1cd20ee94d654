using pribeRel.Services.Api.Contract.Model.Poi;

namespace pribeRel.Services.Api.Contract.Model.Linking.ChangeOfNameCertificate
{
    /// <summary>
    /// The process after the change of name certificate was verified
    /// </summary>
    public class ChangeOfNameCertificateDocumentResponseModel : PoiResponseModel
    {
    }
}
