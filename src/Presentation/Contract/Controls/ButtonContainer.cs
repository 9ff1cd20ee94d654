/*
 * Wraps an action in a RelayCommand that runs it as a task and can execute only while the mediator
 * allows navigation and this container is visible and enabled. Changes to Visible, Enabled or the
 * mediator's CanNavigate re-raise CanExecuteChanged, so bound buttons refresh.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;

namespace pribeRel.Presentation.Contract.Controls
{
    public class ButtonContainer : BaseControl
    {
        public RelayCommand OnTapped { get; private set; }
        public string Description { get; private set; }

        public ButtonContainer
        (
            INavigationMediator mediator,
            Action action,
            string locatorId,
            string description
        ) : base(locatorId)
        {
            Description = description;
            // Execution returns before the action finishes, because the action is queued on
            // TaskScheduler.Default.
            OnTapped = new RelayCommand(() => { Task.Factory.StartNew(action, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default);}, () => { return mediator.CanNavigate.Value && Visible && Enabled;});
            
            PropertyChanged += (sender, args) =>
            {
                if (args.PropertyName == nameof(Visible) || args.PropertyName == nameof(Enabled))
                {
                    OnTapped.RaiseCanExecuteChanged();
                }
            };

            mediator.CanNavigate.PropertyChanged += (sender, args) => ButtonEnableWatcher(mediator);
        }

        private void ButtonEnableWatcher(INavigationMediator mediator)
        {
            OnTapped.RaiseCanExecuteChanged();
            // Setting Enabled also fires PropertyChanged, which raises CanExecuteChanged again
            // through the handler above.
            Enabled = mediator.CanNavigate.Value;
        }
    }
}
