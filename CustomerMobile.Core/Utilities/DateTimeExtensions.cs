/*
 * Converts a DateTime to New Zealand Standard Time through an IDateTimeService, which is resolved
 * from the MvvmCross container once, when the class is first used, so it must be registered before
 * the first call.
 */
using System;
using CustomerMobile.Core.Services.Interfaces;
using MvvmCross;

namespace CustomerMobile.Core.Utilities
{
    public static class DateTimeExtensions
    {
        private static IDateTimeService _dateTimeService = Mvx.IoCProvider.Resolve<IDateTimeService>();

        public static DateTime ToNewZealandStandardTime(this DateTime date)
        {
            return _dateTimeService.ConvertToNewZealandStandardTime(date);
        }
    }
}
