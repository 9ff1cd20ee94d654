// Stand-in for Android.Views.Accessibility (Mono.Android): the accessibility event types and the node info a view's
// AccessibilityDelegate fills in; nothing reads them aloud here.
using System.Collections.Generic;
using Java.Lang;

namespace Android.Views.Accessibility
{
    public enum EventTypes
    {
        ViewClicked = 1,
        ViewLongClicked = 2,
        ViewSelected = 4,
        ViewFocused = 8,
        ViewTextChanged = 16,
        WindowStateChanged = 32,
        NotificationStateChanged = 64,
        ViewHoverEnter = 128,
        ViewHoverExit = 256,
        ViewAccessibilityFocused = 32768,
        Announcement = 16384,
    }

    public class AccessibilityNodeInfo : Java.Lang.Object
    {
        private readonly List<AccessibilityAction> _actions = new List<AccessibilityAction>();

        public IList<AccessibilityAction> ActionList => _actions.AsReadOnly();

        public ICharSequence ContentDescriptionFormatted { get; set; }

        /// <summary>
        /// In this stub each call appends, so a null action or one already listed is listed again;
        /// Android ignores a null and replaces an action already in the list.
        /// </summary>
        public void AddAction(AccessibilityAction action) => _actions.Add(action);

        public bool RemoveAction(AccessibilityAction action) => _actions.Remove(action);

        public sealed class AccessibilityAction : Java.Lang.Object
        {
            public static readonly AccessibilityAction ActionFocus = new AccessibilityAction(0x1, null);
            public static readonly AccessibilityAction ActionClick = new AccessibilityAction(0x10, null);
            public static readonly AccessibilityAction ActionLongClick = new AccessibilityAction(0x20, null);

            public AccessibilityAction(int actionId, ICharSequence label)
            {
                Id = actionId;
                Label = label;
            }

            public int Id { get; }
            public ICharSequence Label { get; }
        }
    }
}
