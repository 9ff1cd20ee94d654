/*
 * Keeps an estimate of the server clock: Synchronise records a server time in UTC together with
 * the local Environment.TickCount, and each reader adds the milliseconds elapsed since then to
 * that snapshot. Now, Today and UtcNow throw until Synchronise has run once, while NowOrLocal
 * falls back to the machine clock.
 */
using System;

namespace pribeRel.Services.Date
{
    public static class ServerDateTime
    {
        /// <summary>
        /// Held while Synchronise writes the three snapshot fields together.
        /// </summary>
        private static object _lock = new object();
        private static int _lastSynchronisationTickCount;
        private static DateTime _lastSynchronisationDateTime;
        private static bool _synchronised;
        public static DateTime Today
        {
            get
            {
                if (!_synchronised)
                {
                    throw new InvalidOperationException("Unable to read server time before synchronisation");
                }
                // The subtraction is done in int before widening, so a TickCount wrap between sync
                // and read still gives the right elapsed time for gaps under about 24.8 days; e.g.
                // sync at tick 1000 and read at tick 6000 adds 5000 ms.
                long dateTimeTicksDifference = GetCurrentTimeInMillseconds() - _lastSynchronisationTickCount;
                // A UTC DateTime gives a zero offset, so LocalDateTime shifts the estimate into
                // this machine's time zone before Date drops the time of day.
                return (new DateTimeOffset(_lastSynchronisationDateTime)).AddMilliseconds(dateTimeTicksDifference).LocalDateTime.Date;
            }
        }
        public static DateTime Now
        {
            get
            {
                if (!_synchronised)
                {
                    throw new InvalidOperationException("Unable to read server time before synchronisation");
                }
                long dateTimeTicksDifference = GetCurrentTimeInMillseconds() - _lastSynchronisationTickCount;
                return (new DateTimeOffset(_lastSynchronisationDateTime)).AddMilliseconds(dateTimeTicksDifference).LocalDateTime;
            }
        }
        public static DateTime NowOrLocal {
            get
            {
                if (!_synchronised)
                {
                    return DateTime.Now;
                }
                long dateTimeTicksDifference = GetCurrentTimeInMillseconds() - _lastSynchronisationTickCount;
                return (new DateTimeOffset(_lastSynchronisationDateTime)).AddMilliseconds(dateTimeTicksDifference).LocalDateTime;
            }
        }
        public static DateTime UtcNow
        {
            get
            {
                if (!_synchronised)
                {
                    throw new InvalidOperationException("Unable to read server time before synchronisation");
                }
                return GetSynchronisedUtcNow();
            }
        }

        public static void Synchronise(DateTime currentServerDateTime)
        {
            lock (_lock)
            {
                _lastSynchronisationTickCount = GetCurrentTimeInMillseconds();
                // ToUniversalTime treats a value of Unspecified kind as local time and shifts it
                // by the local offset.
                _lastSynchronisationDateTime = currentServerDateTime.ToUniversalTime();
                _synchronised = true;
            }
        }

        private static int GetCurrentTimeInMillseconds()
        {
            return Environment.TickCount;
        }

        private static DateTime GetSynchronisedUtcNow()
        {
            long dateTimeTicksDifference = GetCurrentTimeInMillseconds() - _lastSynchronisationTickCount;

            // UtcDateTime keeps the result in UTC, unlike the local conversions in the other
            // getters.
            return (new DateTimeOffset(_lastSynchronisationDateTime)).AddMilliseconds(dateTimeTicksDifference).UtcDateTime;
        }
    }
}
