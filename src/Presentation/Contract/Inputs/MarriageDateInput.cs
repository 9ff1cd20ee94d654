/*
 * A required marriage date entered as text in the MarriageDate format, which must lie between 1
 * January 1900 and the server's date. SetValue and GetDateTime convert to and from DateTime using
 * that same format, so the two round-trip.
 */
using System;
using System.Globalization;
using pribeRel.Presentation.Contract.Constraints;
using pribeRel.Services.Date;

namespace pribeRel.Presentation.Contract.Inputs
{
    public class MarriageDateInput : FormInput<string>
    {
        /// <summary>
        /// Taken from ServerDateTime once, when the instance is created, so the upper bound of the
        /// range stays on that day for the life of the instance.
        /// </summary>
        private readonly DateTime currentDate = ServerDateTime.Now.Date;
        private readonly DateTime minimumDate = new DateTime(1900, 1, 1);

        public MarriageDateInput(string label, string placeholder, string locatorId,
                InputMetaData metadata = InputMetaData.MarriageDate, string minDateErrorMessage = "This field is invalid")
            : base(label, placeholder, locatorId, metadata)
        {
            Constraints = new IConstraint[]
            {
                new MandatoryConstraint("This field is required"),
                new DateFormatConstraint(DateFormat.MarriageDate, "This field is invalid"),
                new CurrentDateInvalidConstraint(),
                new DateRangeConstraint(
                    DateFormat.MarriageDate,
                    minimumDate,
                    currentDate, "This field is invalid", "This field is invalid")
            };
        }

        public override void FromString(string value)
        {
            Value = value;
        }

        public void SetValue(DateTime value)
        {
            // Writes the date in the format that the format and range constraints expect.
            Value = value.ToString(DateFormat.MarriageDate.GetFormat());
        }

        public DateTime GetDateTime()
        {
            // If Value is null or does not parse, TryParseExact leaves val as DateTime.MinValue,
            // and that is what gets returned.
            DateTime.TryParseExact(Value, DateFormat.MarriageDate.GetFormat(), CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime val);
            return val;
        }
    }
}
