/*
 * Turns a TimeSpan's hours, minutes and seconds components into English text such as "2 hours, 5
 * minutes, and 1 second". Each private helper gives one unit phrase or an empty string, and
 * TimeDescription gathers them, drops the empty ones, joins the rest and falls back to a default
 * when nothing remains.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace pribeRel.Services.Date.Extensions
{
    public static class TimeSpanExtensions
    {
        /// <summary>
        /// Returned by the parameterless overload when no component is positive.
        /// </summary>
        private const String ZeroTimeDescription = "0 minutes";

        private static bool HasHours(this TimeSpan timeSpan)
        {
            // Hours is the 0-23 component rather than TotalHours, so whole days are not counted
            // and a negative span never passes.
            return timeSpan.Hours > 0;
        }

        private static bool HasMinutes(this TimeSpan timeSpan)
        {
            return timeSpan.Minutes > 0;
        }

        private static bool HasSeconds(this TimeSpan timeSpan)
        {
            return timeSpan.Seconds > 0;
        }

        private static String HoursDescription(this TimeSpan timeSpan)
        {
            if (!timeSpan.HasHours())
            {
                return "";
            }
            String hourDescription = timeSpan.Hours > 1 ? "hours" : "hour";
            return $"{timeSpan.Hours} {hourDescription}";
        }

        private static String MinutesDescription(this TimeSpan timeSpan)
        {
            if (!timeSpan.HasMinutes())
            {
                return "";
            }
            String minuteDescription = timeSpan.Minutes > 1 ? "minutes" : "minute";
            return $"{timeSpan.Minutes} {minuteDescription}";
        }
        private static String SecondsDescription(this TimeSpan timeSpan)
        {
            if (!timeSpan.HasSeconds())
            {
                return "";
            }
            String secondsDescription = timeSpan.Seconds > 1 ? "seconds" : "second";
            return $"{timeSpan.Seconds} {secondsDescription}";
        }

        public static String TimeDescription(this TimeSpan timeSpan, String defaultDescription)
        {
            var timeDescription = new List<String>
            {
                timeSpan.HoursDescription(),
                timeSpan.MinutesDescription(),
                timeSpan.SecondsDescription()
            };

            // Dropping empty phrases keeps only the units present, so 1 hour with 0 minutes gives
            // no stray comma.
            timeDescription.RemoveAll(d => String.IsNullOrEmpty(d));

            if (timeDescription.Count() > 1)
            {
                // IndexOf lands on the final entry because each phrase carries a different unit
                // word; e.g. ["1 hour","5 minutes"] becomes "1 hour, and 5 minutes".
                timeDescription[timeDescription.IndexOf(timeDescription.Last())] = "and " + timeDescription.Last();
            }

            var timeString = String.Join(", ", timeDescription);

            // An empty result, e.g. TimeSpan.Zero or a span of only milliseconds, yields
            // defaultDescription.
            return !String.IsNullOrEmpty(timeString) ? timeString : defaultDescription;
        }

        public static String TimeDescription(this TimeSpan timeSpan)
        {
            return timeSpan.TimeDescription(ZeroTimeDescription);
        }
    }
}
