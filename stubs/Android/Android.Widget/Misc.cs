// Stand-in for Android.Widget.ProgressBar, DatePicker and Toast (Mono.Android).
// ProgressBar keeps Progress/Max/Indeterminate. DatePicker keeps the date (Month is 0-based, as on Android); UpdateDate
// raises DateChanged. Toast: Show() records the text — Toast.LastShownText and Toast.ShownTexts tell a host what the
// phone showed (nothing goes away by itself).
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Java.Lang;

namespace Android.Widget
{
    public class ProgressBar : View
    {
        private int _progress;

        public ProgressBar(Context context) : base(context)
        {
        }

        public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            if (attrs != null)
            {
                Indeterminate = AttributeReader.Bool(context, attrs, "indeterminate") ?? Indeterminate;
                Max = (int)(AttributeReader.Float(attrs, "max") ?? Max);
                _progress = (int)(AttributeReader.Float(attrs, "progress") ?? 0);
            }
        }

        /// <summary>
        /// defStyleAttr is ignored in this stub; Android takes default attribute values from the
        /// style it names.
        /// </summary>
        public ProgressBar(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs)
        {
        }

        protected ProgressBar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public int Progress
        {
            get => _progress;
            set => SetState(ref _progress, System.Math.Max(Min, System.Math.Min(Max, value)), nameof(Progress));
        }

        /// <summary>
        /// Setting Max here leaves Progress unchanged, even when Progress is now above it;
        /// Android's setMax lowers the current progress to the new maximum.
        /// </summary>
        public int Max { get; set; } = 100;
        public int Min { get; set; }
        public bool Indeterminate { get; set; }

        /// <summary>
        /// The animate argument is ignored in this stub; Android can animate the bar to the new
        /// value.
        /// </summary>
        public void SetProgress(int progress, bool animate) => Progress = progress;
    }

    public class DatePicker : FrameLayout
    {
        public DatePicker(Context context) : base(context)
        {
            var today = DateTime.Today;
            Year = today.Year;
            Month = today.Month - 1;
            DayOfMonth = today.Day;
        }

        public DatePicker(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            var today = DateTime.Today;
            Year = today.Year;
            Month = today.Month - 1;
            DayOfMonth = today.Day;
        }

        protected DatePicker(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public event EventHandler<DateChangedEventArgs> DateChanged;

        public int Year { get; private set; }

        /// <summary>0-based, as on Android (January is 0).</summary>
        public int Month { get; private set; }

        public int DayOfMonth { get; private set; }

        /// <summary>Milliseconds since 1970 (UTC), as on Android.</summary>
        public long MinDate { get; set; } = new DateTimeOffset(1900, 1, 1, 0, 0, 0, TimeSpan.Zero).ToUnixTimeMilliseconds();

        public long MaxDate { get; set; } = new DateTimeOffset(2100, 12, 31, 0, 0, 0, TimeSpan.Zero).ToUnixTimeMilliseconds();

        /// <summary>Stand-in: the chosen date as a DateTime.</summary>
        public DateTime DateTime => new DateTime(Year, Month + 1, DayOfMonth);

        /// <summary>
        /// The date is taken as given in this stub and is not kept between MinDate and MaxDate,
        /// which Android's date picker does.
        /// </summary>
        public void UpdateDate(int year, int month, int dayOfMonth)
        {
            if (Year == year && Month == month && DayOfMonth == dayOfMonth)
                return;
            Year = year;
            Month = month;
            DayOfMonth = dayOfMonth;
            DateChanged?.Invoke(this, new DateChangedEventArgs(year, month, dayOfMonth));
            OnStateChanged(nameof(DateTime));
        }

        public class DateChangedEventArgs : EventArgs
        {
            public DateChangedEventArgs(int year, int monthOfYear, int dayOfMonth)
            {
                Year = year;
                MonthOfYear = monthOfYear;
                DayOfMonth = dayOfMonth;
            }

            public int Year { get; }
            public int MonthOfYear { get; }
            public int DayOfMonth { get; }
        }
    }

    public enum ToastLength
    {
        Short = 0,
        Long = 1,
    }

    public class Toast : Java.Lang.Object
    {
        private static readonly object Gate = new object();
        private static readonly List<string> Shown = new List<string>();

        public Toast(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

        public string Text { get; private set; }

        public ToastLength Duration { get; set; }

        /// <summary>Stand-in: the text of the last toast shown, for the host.</summary>
        public static string LastShownText
        {
            get
            {
                lock (Gate)
                    return Shown.Count == 0 ? null : Shown[Shown.Count - 1];
            }
        }

        /// <summary>Stand-in: every toast text shown so far, oldest first.</summary>
        public static IReadOnlyList<string> ShownTexts
        {
            get
            {
                lock (Gate)
                    return Shown.ToArray();
            }
        }

        /// <summary>Stand-in: raised when a toast is shown.</summary>
        public static event EventHandler<string> ToastShown;

        public static Toast MakeText(Context context, string text, ToastLength duration) =>
            new Toast(context) { Text = text, Duration = duration };

        public static Toast MakeText(Context context, ICharSequence text, ToastLength duration) => MakeText(context, text?.ToString(), duration);

        public static Toast MakeText(Context context, int resId, ToastLength duration) => MakeText(context, context.Resources.GetString(resId), duration);

        public void SetText(string text) => Text = text;

        public void SetText(int resId) => Text = Context.Resources.GetString(resId);

        public void Show()
        {
            lock (Gate)
                Shown.Add(Text);
            ToastShown?.Invoke(this, Text);
        }

        /// <summary>
        /// Cancel does nothing in this stub; on Android it hides the toast.
        /// </summary>
        public void Cancel()
        {
        }
    }
}
