/*
 * View model that carries only a locator identifier; the identifier must be non-null and notifies
 * bindings when it changes.
 */
using EnsureThat;
using GalaSoft.MvvmLight;
using System;

namespace pribeRel.Presentation.Contract.Controls
{
    public class CheckboxControl : ViewModelBase
    {
        private string _locatorIdentifier;

        public CheckboxControl(string locatorId)
        {
            Ensure.String.IsNotNull(locatorId, nameof(locatorId));
            LocatorIdentifier = locatorId;
        }

        public string LocatorIdentifier
        {
            get => _locatorIdentifier;
            set => Set(ref _locatorIdentifier, value);
        }
    }
}
