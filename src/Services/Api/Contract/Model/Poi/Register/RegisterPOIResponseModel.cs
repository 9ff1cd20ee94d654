namespace pribeRel.Services.Api.Contract.Model.Poi.Register
{
    /// <summary>
    /// The proof-of-identity process just started
    /// </summary>
    public class RegisterPOIResponseModel : PoiResponseModel
    {
    }
}
