/*
 * Abstract step for the connection screen; subclasses implement Dismiss.
 */
using GalaSoft.MvvmLight;

namespace pribeRel.Presentation.Contract.Steps.Connection
{
    public abstract class ConnectionStep : StepBase<ConnectionViewModel>
    {
        public abstract void Dismiss();
    }
}
