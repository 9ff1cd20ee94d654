using System;

namespace pribeRel.Droid.Events.Keyboard
{
    /// <summary>
    /// A keyboard event that is fired when the keyboard visibility state changes.
    /// </summary>
    public class SoftwareKeyboardEventArgs : EventArgs
    {
        /// <summary>
        /// IsVisible is set only here; the private setter keeps it fixed after construction.
        /// </summary>
        public SoftwareKeyboardEventArgs(bool isVisible)
        {
            IsVisible = isVisible;
        }

        /// <summary>
        /// Gets the visbility state of the keyboard.
        /// </summary>
        /// <value>
        /// true if the keyboard is now visible; otherwise, false.
        /// </value>
        public bool IsVisible { get; private set; }
    }
}
