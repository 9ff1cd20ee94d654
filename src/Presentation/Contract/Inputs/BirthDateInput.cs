/*
 * Date of birth input held as a string. Its constraints require a value, the DateOfBirth format,
 * and an age between the given minimum and maximum years, 0 and 100 by default. GetDateTime
 * converts the stored text into a DateTime using the same format.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using pribeRel.Presentation.Contract.Constraints;

namespace pribeRel.Presentation.Contract.Inputs
{
    public class BirthDateInput : FormInput<string>
    {
        public BirthDateInput(BirthDateInput copy, string locatorId) : base(copy, locatorId)
        {
        }

        public BirthDateInput(string label, string locatorId, InputMetaData metadata = InputMetaData.DateOfBirth,
            int minAgeYears = 0, int maxAgeYears = 100)
            : base(label, locatorId, metadata)
        {
            SetupConstraints(minAgeYears, maxAgeYears);
        }

        public BirthDateInput(string label, string placeholder, string locatorId, InputMetaData metadata,
            int minAgeYears, int maxAgeYears)
            : base(label, placeholder, locatorId, metadata)
        {
            SetupConstraints(minAgeYears, maxAgeYears);
        }

        public override void FromString(string value)
        {
            Value = value;
        }

        /// <summary>
        /// TryParseExact's result is ignored, so text that does not fit the format yields
        /// default(DateTime), that is DateTime.MinValue.
        /// </summary>
        public DateTime GetDateTime()
        {
            DateTime.TryParseExact(Value, DateFormat.DateOfBirth.GetFormat(), CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime val);
            return val;
        }

        /// <summary>
        /// The mandatory check carries the "required" message, while the format and age checks
        /// share "invalid".
        /// </summary>
        private void SetupConstraints(int minAgeYears, int maxAgeYears)
        {
            Constraints = new List<IConstraint>
            {
                new MandatoryConstraint("This field is required"),
                new DateFormatConstraint(DateFormat.DateOfBirth, "This field is invalid"),
                new AgeInYearsConstraint(minAgeYears, maxAgeYears, "This field is invalid")
            };
        }
    }
}
