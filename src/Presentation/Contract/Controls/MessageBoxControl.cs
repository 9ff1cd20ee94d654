/*
 * HTML label shown as a message box with an icon, whose locators derive from the root. For
 * example, root "msg" gives "msg.description" as LocatorIdentifier and "msg.icon" for the icon.
 */
namespace pribeRel.Presentation.Contract.Controls
{
    public class MessageBoxControl : HTMLLabelControl
    {
        public override string LocatorIdentifier => RootLocatorIdentifier + ".description";
        public virtual string IconLocatorIdentifier => RootLocatorIdentifier + ".icon";
        public string IconDescription { get; }
        public MessageBoxControlType Type { get; private set; }

        public MessageBoxControl
        (
            string label,
            string locatorId,
            string labelDescription,
            string iconDescription
            ) : base(label, labelDescription, locatorId)
        {
            IconDescription = iconDescription;
        }

        public MessageBoxControl
        (
            MessageBoxControlType type,
            string label,
            string locatorId,
            string labelDescription,
            string iconDescription
            ) : this(label, locatorId, labelDescription, iconDescription)
        {
            // When the four-argument constructor is used instead, Type keeps the enum's default
            // value.
            Type = type;
        }

    }
}
