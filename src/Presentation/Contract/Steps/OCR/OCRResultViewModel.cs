/*
 * Alert for OCR results that fixes the button text to "Try again" and its locator to "tryagain".
 * It passes onDismiss to AlertViewModel as the button's action, and reorders code ahead of message
 * to match the base parameters.
 */
using System;

using pribeRel.Presentation.Contract.Controls;
using pribeRel.Presentation.Contract.Steps.Alerts;

namespace pribeRel.Presentation.Contract.Steps.OCR
{
    public class OCRResultViewModel : AlertViewModel
    {
        public OCRResultViewModel(INavigationMediator navigationMediator, Action onDismiss, string title, string message, string code) 
            : base(navigationMediator, title, code, onDismiss, "Try again", "tryagain", message)
        {
        }
    }
}
