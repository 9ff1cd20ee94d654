/*
 * Extension method that gets the input method manager from the view's context, forces the soft
 * keyboard to show for that view, and then toggles soft input.
 */
using Android.Views;
using Android.Views.InputMethods;

namespace pribeRel.Droid.Views
{
    public static class AndroidExtension
    {
        public static void ShowKeyboard(this View view)
        {
            var imm = view.Context.GetSystemService(Android.Content.Context.InputMethodService) as InputMethodManager;
            imm.ShowSoftInput(view, ShowFlags.Forced);
            imm.ToggleSoftInput(ShowFlags.Forced, HideSoftInputFlags.ImplicitOnly);
        }
    }
}
