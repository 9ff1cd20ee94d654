/*
 * A warning alert for a recoverable PresentationError. The title, code and description come from
 * the error, and the single button runs onNext. The button reads "Update" for a
 * CertificatePinningPresentationError and "Continue" for any other error.
 */
using EnsureThat;
using pribeRel.Presentation.Contract.Steps.Alerts;
using System;

namespace pribeRel.Presentation.Contract.Steps.RecoverableDeadEnd
{
    public class RecoverableDeadEndViewModel : AlertViewModel
    {
        public override AlertIconType IconType => AlertIconType.Warning;

        public PresentationError Exception { get; }

        public RecoverableDeadEndViewModel(INavigationMediator navigationMediator, Action onNext, PresentationError exception)
            : base(navigationMediator, exception.Title, exception.Code, onNext, exception is CertificatePinningPresentationError ? "Update" : "Continue", "continue", exception.Description)
        {
            EnsureArg.IsNotNull(exception);
            Exception = exception;
        }
    }
}
