/*
 * Labelled section value that adds a tap command. The command can run only while the navigation
 * mediator's CanNavigate is true and the control is Enabled. It re-evaluates that whenever either
 * flag changes, so bound buttons enable and disable themselves.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;

namespace pribeRel.Presentation.Contract.Steps
{
    public enum StepSectionLabelLayout
    {
        Horizontal,
        Vertical,
    }

    public class StepSectionActionControl<T> : StepSectionControl<T>
    {
        public RelayCommand OnTapped { get; }

        public StepSectionActionControl(INavigationMediator navigationMediator, Action onTapped, T value, string label, string locatorId, bool enabled = true)
            : base(value, label, locatorId, enabled)
        {
            // Execute returns at once: onTapped is queued on the default thread-pool scheduler, so
            // it runs off the calling thread, and any exception it throws stays in the discarded
            // task.
            OnTapped = new RelayCommand(
                () => { Task.Factory.StartNew(onTapped, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default); },
                () => navigationMediator.CanNavigate.Value && Enabled);

            // Only a change to Enabled re-checks CanExecute; other property changes leave the
            // command alone.
            PropertyChanged += (sender, args) =>
            {
                if (args.PropertyName == nameof(Enabled))
                {
                    OnTapped.RaiseCanExecuteChanged();
                }
            };
            navigationMediator.CanNavigate.PropertyChanged += (sender, args) => OnTapped.RaiseCanExecuteChanged();
        }
    }
}
