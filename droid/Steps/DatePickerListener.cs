/*
 * Receives the date chosen in an Android date picker dialog, writes it into a string form input
 * using the given format, and then asks that input to check itself.
 */
using System;
using Android.App;
using Android.Widget;
using Java.Lang;
using pribeRel.Presentation.Contract.Inputs;

namespace pribeRel.Droid.Steps
{
    internal class DatePickerListener : Java.Lang.Object, DatePickerDialog.IOnDateSetListener
    {
        private readonly FormInput<string> _input;
        private readonly string _dateFormat;

        internal DatePickerListener(FormInput<string> input, string dateFormat)
        {
            this._input = input;
            this._dateFormat = dateFormat;
        }

        public void OnDateSet(DatePicker view, int year, int month, int dayOfMonth)
        {
            // The picker counts months from zero, so month 11 becomes 12, December, before the
            // DateTime is built.
            var selectedDate = new DateTime(year, month + 1, dayOfMonth);
            this._input.Value = selectedDate.ToString(_dateFormat);
            this._input.IsValid();
        }

    }
}
