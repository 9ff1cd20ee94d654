/*
 * Maps each DateFormat to a .NET custom format string used for parsing and formatting, and to a
 * placeholder shown to the user. Six formats share the day-month-year pattern, while the green
 * card expiry uses month-year only. Both switches must list the same members, because any other
 * value throws NotSupportedException.
 */
using System;

namespace pribeRel.Presentation.Contract
{
    public static class DateFormatExtensions
    {
        /// <summary>
        /// These formats are valid for .net Date Conversion.
        /// </summary>
        private const string DefaultDateFormat = "dd'/'MM'/'yyyy";
        /// <summary>
        /// The slash is quoted so it stays literal. Unquoted, .NET would replace it with the
        /// current culture's date separator, which is '-' in some cultures.
        /// </summary>
        private const string GreenMedicareCardDateFormat = "MM'/'yyyy";

        /// <summary>
        /// Left unquoted because these are display text, not format strings.
        /// </summary>
        private const string DefaultDatePlaceholder = "dd/MM/yyyy";
        private const string GreenMedicareCardDatePlaceholder = "MM/yyyy";


        /// <summary>
        /// The character that matches the literal slash in both formats and both placeholders.
        /// </summary>
        public const char DateSeparator = '/';

        public static string GetFormat(this DateFormat dateFormat)
        {
            switch (dateFormat)
            {
                case DateFormat.DateOfBirth:
                case DateFormat.YellowMedicareCardExpiry:
                case DateFormat.BlueMedicareCardExpiry:
                case DateFormat.RegistrationDate:
                case DateFormat.MarriageDate:
                case DateFormat.AcquisitionDate:
                    return DefaultDateFormat;

                case DateFormat.GreenMedicareCardExpiry:
                    return GreenMedicareCardDateFormat;

                default:
                    throw new NotSupportedException("Date format is not supported " + dateFormat.ToString());
            }
        }

        public static string GetFormatPlaceholder(this DateFormat dateFormat)
        {
            switch (dateFormat)
            {
                case DateFormat.DateOfBirth:
                case DateFormat.YellowMedicareCardExpiry:
                case DateFormat.BlueMedicareCardExpiry:
                case DateFormat.RegistrationDate:
                case DateFormat.MarriageDate:
                case DateFormat.AcquisitionDate:
                    return DefaultDatePlaceholder;

                case DateFormat.GreenMedicareCardExpiry:
                    return GreenMedicareCardDatePlaceholder;

                default:
                    throw new NotSupportedException("Date placeholder is not supported " + dateFormat.ToString());
            }
        }
    }
}
