/*
 * Acquisition date input for citizenship certificates, held as a string in the AcquisitionDate
 * format. Its constraints require a value, that format, and a date between the provider's minimum
 * and the current server time. GetDateTime parses the same format back.
 */
using System;
using System.Globalization;
using pribeRel.Presentation.Contract.Constraints;
using pribeRel.Services.Date;

namespace pribeRel.Presentation.Contract.Inputs
{
    public class CitizenshipCertificateAcquisitionDateInput : FormInput<string>
    {
        public CitizenshipCertificateAcquisitionDateInput(string label, string locatorId, Func<DateTime> minDateProvider,
            InputMetaData metadata = InputMetaData.AcquisitionDate, string minDateErrorMessage = "This field is invalid")
            : base(label, locatorId, metadata)
        {
            // Both bounds are passed as delegates rather than dates, so the range constraint
            // receives the providers, not values captured at construction.
            Constraints = new IConstraint[]
            {
                new MandatoryConstraint("This field is required"),
                new DateFormatConstraint(DateFormat.AcquisitionDate, "This field is invalid"),
                new DateRangeConstraint(
                    DateFormat.AcquisitionDate,
                    minDateProvider, () => ServerDateTime.Now, minDateErrorMessage, "This field is invalid")
            };
        }

        public override void FromString(string value)
        {
            Value = value;
        }

        /// <summary>
        /// An unparseable value leaves val at its default, so DateTime.MinValue is returned.
        /// </summary>
        public DateTime GetDateTime()
        {
            DateTime.TryParseExact(Value, DateFormat.AcquisitionDate.GetFormat(), CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime val);
            return val;
        }
    }
}
