namespace pribeRel.Services.Api.Contract.Model.Poi.DriverLicenceDetails
{
    /// <summary>
    /// The proof-of-identity process after the driver licence was verified
    /// </summary>
    public class DriverLicenceDocumentResponseModel : PoiResponseModel
    {
    }
}
