/*
 * Describes an image taken from a named resource, with a locator and description that must be
 * non-blank and a ResourceName that notifies bindings when changed. The three constructors cover
 * no resource name, a required non-blank name, and a type-tagged form without a name. Type keeps
 * its default unless the type-tagged constructor is used.
 */
using EnsureThat;
using GalaSoft.MvvmLight;

namespace pribeRel.Presentation.Contract.Controls
{
    public class ResourceImageControl : ViewModelBase
    {
        public string LocatorIdentifier { get; set; }
        public string Description { get; }
        public ImageControlType Type { get; private set; }

        private string _resourceName;
        public string ResourceName
        {
            get => _resourceName;
            set => Set(ref _resourceName, value);
        }

        public ResourceImageControl
        (
            string locatorId,
            string description
        )
        {
            Ensure.String.IsNotNullOrWhiteSpace(locatorId, nameof(locatorId));
            Ensure.String.IsNotNullOrWhiteSpace(description, nameof(description));
            LocatorIdentifier = locatorId;
            Description = description;
        }

        public ResourceImageControl
        (
            string resourceName,
            string locatorId,
            string description
        )
        {
            Ensure.String.IsNotNullOrWhiteSpace(locatorId, nameof(locatorId));
            Ensure.String.IsNotNullOrWhiteSpace(description, nameof(description));
            Ensure.String.IsNotNullOrWhiteSpace(resourceName);
            LocatorIdentifier = locatorId;
            Description = description;
            ResourceName = resourceName;
        }

        public ResourceImageControl
        (
            ImageControlType type,
            string locatorId,
            string description
        ) : this(locatorId, description)
        {
            // Chains to the two-argument constructor, so ResourceName starts null in this form.
            Type = type;
        }
    }
}
