/*
 * Icon button whose command and description come from an internal ButtonContainer built with the
 * same mediator, action and locator. It adds an icon type and a required non-blank icon
 * description.
 */
using System;
using GalaSoft.MvvmLight.Command;
using EnsureThat;

namespace pribeRel.Presentation.Contract.Controls
{
    public class IconButtonControl : BaseControl, IButtonControl
    {
        /// <summary>
        /// The command's executable state follows the container's own Visible and Enabled flags,
        /// not this control's.
        /// </summary>
        public RelayCommand OnTapped { get => buttonContainer.OnTapped; }
        public string Description { get => buttonContainer.Description; }
        public string IconDescription { get; set; }
        public ButtonIconType IconType { get; set; }

        private readonly ButtonContainer buttonContainer;

        public IconButtonControl(INavigationMediator mediator, Action action, ButtonIconType iconType, string locatorId, string iconDescription, string description) : base(locatorId)
        {
            EnsureArg.IsNotNullOrWhiteSpace(iconDescription);

            IconType = iconType;
            IconDescription = iconDescription;
            buttonContainer = new ButtonContainer(mediator, action, locatorId, description);
        }
    }
}
