/*
 * Recoverable liveness error for a server fault. It supplies only its code.
 */
namespace pribeRel.Presentation.Contract.Steps.FacialVerification
{
    public class ServerError : RecoverableLivenessErrorDetails
    {
        public ServerError() : base(LivenessCodes.LIV000007.ToString())
        {
        }
    }
}
