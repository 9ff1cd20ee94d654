/*
 * Labelled button whose command and description are delegated to an internal ButtonContainer that
 * shares its mediator, action and locator. The shorter constructors chain down to the full one and
 * default the description to an empty string. The two-argument form also sets the label and
 * locator to empty strings.
 */
using System;
using EnsureThat;
using GalaSoft.MvvmLight.Command;

namespace pribeRel.Presentation.Contract.Controls
{
    public class LabelledButtonControl:LabelledBaseControl, IButtonControl
    {
        private readonly ButtonContainer _buttonContainer;
        /// <summary>
        /// Executability depends on the container's own Visible and Enabled flags, not on this
        /// control's.
        /// </summary>
        public RelayCommand OnTapped { get => _buttonContainer.OnTapped; }
        public string Description { get => _buttonContainer.Description; }

        public LabelledButtonControl
        (
            INavigationMediator mediator,
            Action action,
            string label,
            string locatorId,
            string description
        )
            : base(label, locatorId)
        {
            _buttonContainer = new ButtonContainer(mediator, action, locatorId, description);
        }

        public LabelledButtonControl
        (
            INavigationMediator mediator,
            Action action,
            string label,
            string locatorId
        )
            : this(mediator, action, label, locatorId, "")
        {
        }

        public LabelledButtonControl
        (
            INavigationMediator mediator,
            Action action
        )   : this(mediator, action, string.Empty,  string.Empty)
        {
        }
    }
}
