/*
 * Wraps a single string result of log shipping in a readonly field, set once by the constructor.
 */
namespace pribeRel.Business.Contract.Model
{
    public class LogShippingBusinessResponseModel : IBusinessApiResponseModel
    {
        public readonly string Data;

        public LogShippingBusinessResponseModel(string data)
        {
            Data = data;
        }
    }
}
