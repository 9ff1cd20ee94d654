/*
 * Exposes an action as a RelayCommand that can run only while the mediator's CanNavigate is true,
 * refreshing that state whenever CanNavigate changes; the action runs synchronously.
 */
using System;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

namespace pribeRel.Presentation.Contract.Controls
{
    public class CommandControl : ViewModelBase
    {
        public readonly RelayCommand OnTapped;

        public CommandControl
        (
            INavigationMediator mediator,
            Action click
        )
        {
            OnTapped = new RelayCommand(click, () => mediator.CanNavigate.Value);
            mediator.CanNavigate.PropertyChanged += (sender, args) => OnTapped.RaiseCanExecuteChanged();
        }
    }
}
