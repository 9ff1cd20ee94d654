
/*
 * Holds the Visible event and raises it with the supplied arguments; with no subscribers, invoking
 * does nothing.
 */
namespace pribeRel.Droid.Events.Keyboard
{
    public class SoftwareKeyboardServiceBase : ISoftwareKeyboardService
    {
        public virtual event SoftwareKeyboardEventHandler Visible;

        public void InvokeKeyboardVisibility(SoftwareKeyboardEventArgs args)
        {
            Visible?.Invoke(this, args);
        }
    }
}
