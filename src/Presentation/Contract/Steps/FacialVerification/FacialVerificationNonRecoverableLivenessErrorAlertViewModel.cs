/*
 * Narrows the error alert so that only non-recoverable details can build it. The layout, Continue
 * button and text all come from the base alert.
 */
using System;

namespace pribeRel.Presentation.Contract.Steps.FacialVerification
{
    public class FacialVerificationNonRecoverableLivenessErrorAlertViewModel : FacialVerificationLivenessErrorAlertViewModel
    {
        public FacialVerificationNonRecoverableLivenessErrorAlertViewModel(INavigationMediator navigationMediator, Action affirmative, NonRecoverableLivenessErrorDetails nonRecoverableLivenessErrorDetails) : base(navigationMediator, affirmative, nonRecoverableLivenessErrorDetails)
        {
        }
    }
}
