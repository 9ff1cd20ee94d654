/*
 * Checks that a string parses exactly in the given DateFormat's pattern under the invariant
 * culture; the parsed date is discarded and only success matters.
 */
using System;
using System.Globalization;

namespace pribeRel.Presentation.Contract.Constraints
{
    public class DateFormatConstraint : IConstraint
    {
        public ConstraintType Type { get => ConstraintType.DateFormat; }

        protected string ErrorMsg { get;}

        public DateFormat DateFormat { get; }

        public DateFormatConstraint(DateFormat dateFormat, string errorMsg = "This field is invalid")
        {
            ErrorMsg = errorMsg;
            DateFormat = dateFormat;
        }

        public ConstraintValidationResult IsSatisfied(object value)
        {
            var provider = CultureInfo.InvariantCulture;
            // A null string makes TryParseExact return false, so it fails with ErrorMsg rather
            // than throwing.
            var result = DateTime.TryParseExact((string) value, DateFormat.GetFormat(), provider, DateTimeStyles.None, out DateTime date);

            return new ConstraintValidationResult(result, result ? "" : ErrorMsg);
        }
    }
}
