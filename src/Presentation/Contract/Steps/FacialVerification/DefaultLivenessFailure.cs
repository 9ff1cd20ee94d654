/*
 * Fallback warning that LivenessFailureFactory returns for unmatched failure codes. It passes only
 * a code.
 */
namespace pribeRel.Presentation.Contract.Steps.FacialVerification
{
    public class DefaultLivenessFailure : LivenessFailureWarningDetails
    {
        public DefaultLivenessFailure() : base(LivenessCodes.LV1001.ToString())
        {
        }
    }
}
