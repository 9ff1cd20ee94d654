/*
 * Declares the activity call that shows a date picker for a given input.
 */
using Android.Runtime;
using pribeRel.Droid.Constants;
using pribeRel.Presentation.Contract.Inputs;

namespace pribeRel.Droid.Steps
{
    [Register(nameof(IDatePickerActivity) + AssemblyConstants.Namespace)]
    public interface IDatePickerActivity
    {
        void ShowDatePicker(IInput input);
    }
}
