/*
 * Formats time ranges as day.month plus time of day for display, and reads the current wall-clock
 * time in a named tz database zone.
 */
using System;
using NodaTime;
using NodaTime.Extensions;

namespace GalroVex.Mobile.App.Helpers
{
    public static class TransportDetail
    {
        /// <summary>
        /// A default value marks an absent time. No start gives an empty string, and no end, or an
        /// end equal to the start, gives just the start. Each offset's own clock time is used,
        /// without conversion.
        /// </summary>
        public static string GetTimeRange(DateTimeOffset from, DateTimeOffset to = default(DateTimeOffset))
        {
            var momentum = "";
            if (from == default(DateTimeOffset))
            {
                return momentum;
            }

            if (to == default(DateTimeOffset))
            {
                momentum = GetEUMonthDayTimeFormat(from.DateTime);
                return momentum;
            }

            if (from == to)
            {
                momentum = GetEUMonthDayTimeFormat(from.DateTime);
                return momentum;
            }

            var fromDate = from.Date;
            var toDate = to.Date;

            //Different Days show start and end date with times
            if (fromDate != toDate)
            {
                momentum = GetEUMonthDayTimeFormat(from.DateTime) + " - " + GetEUMonthDayTimeFormat(to.DateTime);
                return momentum;
            }

            //Same Date but different times
            if (fromDate == toDate)
            {
                // For 08:00 to 10:30 on the same day the result is "dd.MM 08:00 - 10:30". When the
                // days differ, both day.month parts are shown.
                var dateMonthTime = GetEUMonthDayTimeFormat(from.DateTime);
                var time = to.DateTime.ToString("HH:mm");
                momentum = dateMonthTime + " - " + time;
                return momentum;
            }

            return momentum;
        }

        public static DateTime GetMilestoneZoneDateTime(string zeitzone)
        {
            // An id unknown to the tz database makes the lookup throw. The result has
            // DateTimeKind.Unspecified.
            var tzdbZone = DateTimeZoneProviders.Tzdb[zeitzone];
            var systemNow = SystemClock.Instance.InZone(tzdbZone);
            return systemNow.GetCurrentZonedDateTime().ToDateTimeUnspecified();
        }

        /// <summary>
        /// Gives day.month and time as two-digit fields; no year is included.
        /// </summary>
        private static string GetEUMonthDayTimeFormat(DateTime dateTime)
        {
            return
                $"{dateTime.Day.ToString("00")}.{dateTime.Month.ToString("00")} {dateTime.ToString("HH:mm")}";
        }
    }
}
