/*
 * Contract with one conversion: it takes a DateTime passed as UTC and returns a DateTime.
 */
using System;
using MvvmCross.Plugin;
using MvvmCross.Navigation;
namespace CustomerMobile.Core.Services.Interfaces {
    public interface IDateTimeService {
      DateTime ConvertToNewZealandStandardTime(DateTime utcDateTime);
    }
}
