/*
 * Button icon choices, and a button contract that adds a tap command and description text to
 * IControl.
 */
using GalaSoft.MvvmLight.Command;

namespace pribeRel.Presentation.Contract.Controls
{
    public enum ButtonIconType
    {
        None,
        BackIcon,
        DismissIcon,
        AddIcon,
        RemoveIcon,
        CloseIcon
    }

    public interface IButtonControl : IControl
    {
        RelayCommand OnTapped { get; }
        string Description { get; }
    }
}
