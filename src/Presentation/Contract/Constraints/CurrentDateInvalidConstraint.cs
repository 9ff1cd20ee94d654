/*
 * Rejects a date-of-birth string that does not parse in the DateOfBirth format, or that equals the
 * server's current date. Any other date that parses passes.
 */
using pribeRel.Services.Date;
using System;
using System.Globalization;

namespace pribeRel.Presentation.Contract.Constraints
{
    public class CurrentDateInvalidConstraint : IConstraint
    {
        public ConstraintType Type { get => ConstraintType.DateRange; }
        protected string ErrorMsg { get; private set; }

        public CurrentDateInvalidConstraint()
        {
            ErrorMsg = "This field is invalid";
        }

        public CurrentDateInvalidConstraint(string errorMsg)
        {
            ErrorMsg = errorMsg;
        }

        public ConstraintValidationResult IsSatisfied(object value)
        {
            var provider = CultureInfo.InvariantCulture;
            // Parsing is exact and uses the invariant culture; the value is cast to string, so a
            // non-string value throws.
            var result = DateTime.TryParseExact((string)value, DateFormat.DateOfBirth.GetFormat(), provider, DateTimeStyles.None, out DateTime date);
            // A date equal to ServerDateTime.Today fails even though it parsed, so the shared
            // return below only has to handle parse success or failure.
            if (result && date == ServerDateTime.Today)
            {
                return new ConstraintValidationResult(false, ErrorMsg);
            }

            return new ConstraintValidationResult(result, result ? "" : ErrorMsg);
        }

    }
}
