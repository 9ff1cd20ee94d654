namespace pribeRel.Services.Api.Contract.Model.Poi.MedicareDetails
{
    /// <summary>
    /// The proof-of-identity process after the Medicare card was verified
    /// </summary>
    public class MedicareDetailsResponseModel : PoiResponseModel
    {
    }
}
