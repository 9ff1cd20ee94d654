/*
 * CanNavigate is an observable flag that StepSectionActionControl reads to enable taps; the Try
 * methods take navigation work or screen work.
 */
using System;
using System.Threading.Tasks;
using pribeRel.Presentation.Contract.Transition;

namespace pribeRel.Presentation.Contract
{
    public interface INavigationMediator
    {
        ObservableProperty<bool> CanNavigate { get; }
        void TryNavigationAction(Func<Task<TransitionIntent>> action);
        void TryScreenAction(Action action);
    }
}
