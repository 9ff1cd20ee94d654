namespace pribeRel.Services.Api.Contract.Model.Poi.CitizenshipCertificate
{
    /// <summary>
    /// The proof-of-identity process after the citizenship certificate was verified
    /// </summary>
    public class CitizenshipCertificateResponseModel : PoiResponseModel
    {
    }
}
