// Stand-in for Android.App.DatePickerDialog (Mono.Android): a dialog to pick a date. The person picks with UpdateDate(year,
// month, day) (month from 0, as in Java) and presses OK (PressButton(DialogButtonType.Positive)): the listener's OnDateSet and
// the DateSet event get the date; Cancel (negative) just closes it. DatePicker is the dialog's picker view (views part).
using System;
using Android.Content;
using Android.Runtime;
using Android.Widget;

namespace Android.App
{
    public class DatePickerDialog : AlertDialog
    {
        private readonly IOnDateSetListener _listener;
        private DatePicker _picker;

        public DatePickerDialog(Context context, IOnDateSetListener listener, int year, int month, int dayOfMonth)
            : this(context, 0, listener, year, month, dayOfMonth) { }

        public DatePickerDialog(Context context, int themeResId, IOnDateSetListener listener, int year, int month, int dayOfMonth)
            : base(context, themeResId)
        {
            _listener = listener;
            Year = year;
            Month = month;
            DayOfMonth = dayOfMonth;
            // The labels are fixed English text here, while Android takes them from its localized
            // system strings.
            SetButton(DialogButtonType.Positive, "OK", (sender, e) => OnOk());
            SetButton(DialogButtonType.Negative, "Cancel", (sender, e) => { });
        }

        public DatePickerDialog(Context context, EventHandler<DateSetEventArgs> callBack, int year, int month, int dayOfMonth)
            : this(context, 0, null, year, month, dayOfMonth)
        {
            DateSet += callBack;
        }

        protected DatePickerDialog(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler<DateSetEventArgs> DateSet;

        /// <summary>Stand-in: the date shown (month from 0).</summary>
        public int Year { get; private set; }
        public int Month { get; private set; }
        public int DayOfMonth { get; private set; }

        public DatePicker DatePicker => _picker ??= new DatePicker(Context);

        /// <summary>
        /// Only the stored date changes here. On Android, updateDate also moves the DatePicker
        /// view, and OnDateSet then receives that view's values.
        /// </summary>
        public void UpdateDate(int year, int month, int dayOfMonth)
        {
            Year = year;
            Month = month;
            DayOfMonth = dayOfMonth;
        }

        private void OnOk()
        {
            _listener?.OnDateSet(DatePicker, Year, Month, DayOfMonth);
            DateSet?.Invoke(this, new DateSetEventArgs(DatePicker, Year, Month, DayOfMonth));
        }

        public interface IOnDateSetListener : IJavaObject
        {
            void OnDateSet(DatePicker view, int year, int month, int dayOfMonth);
        }

        public class DateSetEventArgs : EventArgs
        {
            public DateSetEventArgs(DatePicker view, int year, int monthOfYear, int dayOfMonth)
            {
                View = view;
                Year = year;
                MonthOfYear = monthOfYear;
                DayOfMonth = dayOfMonth;
            }

            public DatePicker View { get; }
            public int Year { get; }
            public int MonthOfYear { get; }
            public int DayOfMonth { get; }
            public DateTime Date => new DateTime(Year, MonthOfYear + 1, DayOfMonth);
        }
    }
}
