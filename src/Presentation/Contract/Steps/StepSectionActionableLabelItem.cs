/*
 * Label item that can be tapped only when a variation is available and navigation is allowed. A
 * tap runs the handler on a background task.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;

namespace pribeRel.Presentation.Contract.Steps
{
    public class StepSectionActionableLabelItem : StepSectionLabelItem, IStepActionableLabelItem
    {
        public RelayCommand TapCommand { get; }

        public bool IsChevronHidden { get; }

        public bool IsPadLockHidden { get; }

        // Without the variation the item cannot be acted upon: it shows a padlock instead of a chevron.
        public StepSectionActionableLabelItem(string title, string labelValue, StepSectionLabelLayout layout, string locatorId,
            Action onTapped, INavigationMediator navigationMediator, bool variationAvailable)
            : base(title, labelValue, layout, locatorId)
        {
            Clickable = variationAvailable;
            IsChevronHidden = !variationAvailable;
            IsPadLockHidden = variationAvailable;

            // onTapped runs on the default thread pool scheduler, so it does not run on the
            // caller's thread and the command returns at once.
            TapCommand = new RelayCommand(
                () => { Task.Factory.StartNew(onTapped, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default); },
                () => navigationMediator.CanNavigate.Value && Clickable);
            // Re-evaluates CanExecute whenever CanNavigate raises PropertyChanged.
            navigationMediator.CanNavigate.PropertyChanged += (sender, args) => TapCommand.RaiseCanExecuteChanged();
        }
    }
}
