using System;
using CustomerMobile.Core.Services.Interfaces;

namespace CustomerMobile.Droid.Services
{
    public class DateTimeService : IDateTimeService
    {
        /// <summary>
        /// The time in New Zealand (Pacific/Auckland, with daylight saving) at the given UTC time; a local time is taken to UTC first.
        /// </summary>
        public DateTime ConvertToNewZealandStandardTime(DateTime utcDateTime)
        {
            // A value of Unspecified kind counts as UTC. For example, 00:00 UTC gives 12:00 in
            // standard time and 13:00 under daylight saving.
            var utc = utcDateTime.Kind == DateTimeKind.Local ? utcDateTime.ToUniversalTime() : utcDateTime;
            return TimeZoneInfo.ConvertTimeFromUtc(DateTime.SpecifyKind(utc, DateTimeKind.Utc), TimeZoneInfo.FindSystemTimeZoneById("Pacific/Auckland"));
        }
    }
}
