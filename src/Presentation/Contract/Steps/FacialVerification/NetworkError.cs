/*
 * Recoverable liveness error for a network fault. It supplies only its code.
 */
namespace pribeRel.Presentation.Contract.Steps.FacialVerification
{
    public class NetworkError : RecoverableLivenessErrorDetails
    {
        public NetworkError() : base(LivenessCodes.LIV000002.ToString())
        {
        }
    }
}
