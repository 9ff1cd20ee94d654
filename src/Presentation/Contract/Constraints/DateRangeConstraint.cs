/*
 * Checks that a string date, parsed exactly in one DateFormat, lies between an inclusive minimum
 * and maximum. The bounds come either from fixed dates, normalised once in the constructor, or
 * from provider functions that are invoked and normalised on every check. Normalising round-trips
 * a date through the format string, so any part the format does not carry is dropped. IsSatisfied
 * stores the chosen message in ErrorMsg before returning it.
 */
using System;
using System.Globalization;
using EnsureThat;

namespace pribeRel.Presentation.Contract.Constraints
{
    public class DateRangeConstraint : IConstraint
    {
        private readonly string _minDateErrorMsg;
        private readonly string _maxDateErrorMsg;
        private const string DefaultErrorMsg = "This field is invalid";
        private readonly DateTime _minDate;
        private readonly DateTime _maxDate;
        private readonly Func<DateTime> _minDateProvider;
        private readonly Func<DateTime> _maxDateProvider;

        public ConstraintType Type => ConstraintType.DateRange;

        protected string ErrorMsg { get; private set; }

        protected DateFormat DateFormat { get; }

        /// <summary>
        /// When a provider is set it takes the place of the fixed bound, and it is called again on
        /// every read, which can be twice in one failing check.
        /// </summary>
        private DateTime MinDateComputed => _minDateProvider == null ? _minDate : NormaliseDateWithFormat(_minDateProvider.Invoke(), DateFormat);

        private DateTime MaxDateComputed => _maxDateProvider == null ? _maxDate : NormaliseDateWithFormat(_maxDateProvider.Invoke(), DateFormat);

        public DateRangeConstraint(DateFormat dateFormat, Func<DateTime> minDateProvider, Func<DateTime> maxDateProvider, string minDateErrorMsg = DefaultErrorMsg, string maxDateErrorMsg = DefaultErrorMsg)
        {
            EnsureArg.IsNotNull(minDateProvider);
            EnsureArg.IsNotNull(maxDateProvider);

            this._minDateErrorMsg = minDateErrorMsg;
            this._maxDateErrorMsg = maxDateErrorMsg;
            this.DateFormat = dateFormat;
            this._minDateProvider = minDateProvider;
            this._maxDateProvider = maxDateProvider;
        }

        public DateRangeConstraint(DateFormat dateFormat, DateTime minDate, DateTime maxDate, string minDateErrorMsg = DefaultErrorMsg, string maxDateErrorMsg = DefaultErrorMsg)
        {
            // The bounds are compared before normalisation; equal dates are allowed and give a
            // range of a single date.
            if (minDate > maxDate)
            {
                throw new ArgumentException("Minimum date must be before maximum date", nameof(minDate));
            }

            _minDateErrorMsg = minDateErrorMsg;
            _maxDateErrorMsg = maxDateErrorMsg;
            DateFormat = dateFormat;
            _minDate = NormaliseDateWithFormat(minDate, dateFormat);
            _maxDate = NormaliseDateWithFormat(maxDate, dateFormat);
        }

        public ConstraintValidationResult IsSatisfied(object value)
        {
            // A non-string value throws InvalidCastException. A null value, or text that does not
            // match the format exactly, makes TryParseExact return false.
            var valid = DateTime.TryParseExact((string)value, DateFormat.GetFormat(), CultureInfo.InvariantCulture, DateTimeStyles.None, out var dateTime);

            if (valid)
            {
                // Both ends are inclusive, so a date equal to either bound passes.
                if (dateTime > MaxDateComputed || dateTime < MinDateComputed)
                {
                    valid = false;
                    ErrorMsg = dateTime < MinDateComputed ? _minDateErrorMsg : _maxDateErrorMsg;
                }
            }
            else
            {
                ErrorMsg = DefaultErrorMsg;
            }

            return new ConstraintValidationResult(valid, valid ? "" : ErrorMsg);
        }

        private DateTime NormaliseDateWithFormat(DateTime date, DateFormat format)
        {
            // With a date-only format, 3 May 2020 14:30 becomes 3 May 2020 00:00, so it compares
            // equal to a parsed input of that day.
            return DateTime.ParseExact(date.ToString(format.GetFormat()), format.GetFormat(), CultureInfo.InvariantCulture, DateTimeStyles.None);
        }
    }
}
