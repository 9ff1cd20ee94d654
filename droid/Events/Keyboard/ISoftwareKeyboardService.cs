/*
 * Declares a service exposing a Visible event with keyboard event arguments, and a method callers
 * use to raise that event with given arguments.
 */
using Android.Runtime;
using Android.Views;
using pribeRel.Droid.Constants;
using pribeRel.Droid.Steps;

namespace pribeRel.Droid.Events.Keyboard
{
    public delegate void SoftwareKeyboardEventHandler(object sender, SoftwareKeyboardEventArgs args);

    [Register(nameof(ISoftwareKeyboardService)  + AssemblyConstants.Namespace)]
    public interface ISoftwareKeyboardService
    {
        event SoftwareKeyboardEventHandler Visible;
        void InvokeKeyboardVisibility(SoftwareKeyboardEventArgs args);
    }
}
