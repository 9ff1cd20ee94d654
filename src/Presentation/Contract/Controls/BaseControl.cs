/*
 * Base for view-model controls, holding a root locator identifier plus Visible and Enabled flags.
 * Both flags start true and raise change notifications through MvvmLight's Set.
 */
using EnsureThat;
using GalaSoft.MvvmLight;

namespace pribeRel.Presentation.Contract.Controls
{
    public abstract class BaseControl : ViewModelBase, IControl
    {
        private string _locatorIdentifier;

        protected BaseControl
        (
            string locatorID
        )
        {
            // A null locator is rejected, but an empty one is accepted.
            Ensure.String.IsNotNull(locatorID, nameof(locatorID));
            RootLocatorIdentifier = locatorID;
        }

        public virtual string LocatorIdentifier
        {
            get => RootLocatorIdentifier;
        }

        protected string RootLocatorIdentifier
        {
            get => _locatorIdentifier;
            // Notifies under the LocatorIdentifier name because that is the public property
            // bindings see; subclasses that override LocatorIdentifier derive it from this root.
            set => Set(nameof(LocatorIdentifier), ref _locatorIdentifier, value);
        }

        private bool _visible = true;
        public bool Visible
        {
            get => _visible;
            set => Set(ref _visible, value);
        }

        private bool _enabled = true;
        public bool Enabled
        {
            get => _enabled ;
            set => Set(ref _enabled, value);
        }
    }
}
