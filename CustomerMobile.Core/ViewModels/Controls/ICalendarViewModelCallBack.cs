/*
 * Callback contract through which a selected DateTime is handed to its implementer.
 */
using System;

namespace CustomerMobile.Core.ViewModels.Controls
{
    public interface ICalendarViewModelCallBack
    {
        void DidSelectDate(DateTime dateTime);
    }
}
