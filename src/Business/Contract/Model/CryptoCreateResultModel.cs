/*
 * Result of a crypto create step: the P10base64 string and the id of the request, both stored as
 * given.
 */
namespace pribeRel.Business.Contract.Model
{
    public class CryptoCreateResultModel
    {
        public string P10base64 { get; }

        public string RequestId { get; }

        public CryptoCreateResultModel(string p10base64, string requestId)
        {
            P10base64 = p10base64;
            RequestId = requestId;
        }
    }
}
