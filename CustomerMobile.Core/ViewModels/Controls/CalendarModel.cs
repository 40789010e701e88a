/*
 * Input for CalendarViewModel.SetData: the available dates and an optional month to show first.
 */
using System;
using CustomerMobile.Core.Models.WebResponses.Onboarding;

namespace CustomerMobile.Core.ViewModels.Controls
{
    public class CalendarModel
    {
        public DateWebResponse[] Dates { get; set; }
        public DateTime? FocusDate { get; set; }
    }
}
