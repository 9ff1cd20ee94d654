/*
 * Non-recoverable fallback error that LivenessErrorFactory returns for any code it has no case
 * for.
 */
namespace pribeRel.Presentation.Contract.Steps.FacialVerification
{
    public class DefaultLivenessError : NonRecoverableLivenessErrorDetails
    {
        public DefaultLivenessError() : base(LivenessCodes.LIV000009.ToString())
        {
        }
    }
}
