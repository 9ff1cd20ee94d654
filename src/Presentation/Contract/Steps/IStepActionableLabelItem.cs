/*
 * Label item that exposes one tap command.
 */
using GalaSoft.MvvmLight.Command;

namespace pribeRel.Presentation.Contract.Steps
{
    public interface IStepActionableLabelItem
    {
        RelayCommand TapCommand { get; }
    }
}
