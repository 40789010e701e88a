/*
 * Drives a month-grid date picker. SetData converts the available dates to New Zealand time and
 * takes the first and last entries as the allowed range. It then sets CurrentlyDisplayedMonth,
 * whose setter rebuilds the title, chevron states and the fixed set of day cells. Tapping an
 * available cell marks it selected and sets SelectedDate, which reports the date to a weakly held
 * callback. The fifth- and sixth-row flags tell the view how many grid rows the month needs.
 * SetData must run before any month navigation, because cell building reads the converted date
 * array.
 */
using System;
using System.Globalization;
using System.Linq;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.Models.WebResponses.Onboarding;
using CustomerMobile.Core.Utilities;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System.Collections.Generic;

namespace CustomerMobile.Core.ViewModels.Controls
{
    /// <summary>
    /// One grid cell. HasValue is false for the blank cells before day 1 and after the last day.
    /// Day holds the day of the month as text.
    /// </summary>
    public class CalendarDayModel
    {
        public bool HasValue { get; set; }
        public string Day { get; set; }
        public bool IsSelected { get; set; }
        public bool IsAvailable { get; set; }
    }
    
    public class CalendarViewModel : MvxViewModel
    {
        DateTime _earliestDateAvailable;
        DateTime _latestDateAvailable;
        CalendarDayModel _selectedCalendarDay;
        DateTime _selectedDate;

        DateWebResponse[] _nzTimeDateResponses;
        /// <summary>
        /// Held weakly, so this view model does not keep the callback target alive. CallBack
        /// returns null once the target has been collected.
        /// </summary>
        private WeakReference<ICalendarViewModelCallBack> _callback;
        /// <summary>
        /// The setter raises no property change. It only forwards the new date synchronously to the
        /// callback, if one is still alive.
        /// </summary>
        public DateTime SelectedDate
        {
            get => _selectedDate;
            set
            {
                _selectedDate = value;

                if (CallBack != null)
                {
                    CallBack.DidSelectDate(value);
                }
            }
        }

        public ICalendarViewModelCallBack CallBack
        {
            get
            {
                ICalendarViewModelCallBack callback;
                if (_callback != null && _callback.TryGetTarget(out callback))
                {
                    return callback;
                }

                return null;
            }
            // Assigning null stores a reference to null, and the getter then returns null.
            set { _callback = new WeakReference<ICalendarViewModelCallBack>(value); }
        }

        DateTime _currentlyDisplayedMonth;
        /// <summary>
        /// This setter is the single refresh point. Values set here are always the 1st of a month
        /// (SetData builds day 1, and AddMonths of a 1st stays on the 1st), and cell layout relies
        /// on this because it reads the weekday of this date.
        /// </summary>
        public DateTime CurrentlyDisplayedMonth
        {
            get => _currentlyDisplayedMonth;
            set
            {
                _currentlyDisplayedMonth = value;
                UpdateMonthTitle();
                UpdateChevrons();
                UpdateCalendarItems();
            }
        }

        bool _isPreviousMonthButtonEnabled;
        public bool IsPreviousMonthButtonEnabled
        {
            get => _isPreviousMonthButtonEnabled;
            set
            {
                _isPreviousMonthButtonEnabled = value;
                RaisePropertyChanged(() => IsPreviousMonthButtonEnabled);
            }
        }

        bool _isNextMonthButtonEnabled;
        public bool IsNextMonthButtonEnabled
        {
            get => _isNextMonthButtonEnabled;
            set
            {
                _isNextMonthButtonEnabled = value;
                RaisePropertyChanged(() => IsNextMonthButtonEnabled);
            }
        }

        string _currentMonthTitle;
        public string CurrentMonthTitle
        {
            get => _currentMonthTitle;
            set
            {
                _currentMonthTitle = value;
                RaisePropertyChanged(() => CurrentMonthTitle);
            }
        }

        CalendarDayModel[] _calendarItems;
        public CalendarDayModel[] CalendarItems
        {
            get => _calendarItems;
            set
            {
                _calendarItems = value;
                RaisePropertyChanged(() => CalendarItems);
            }
        }

        /// <summary>
        /// Compares the 1st of next month with the latest date at midnight. Showing 1 Mar with a
        /// latest date of 15 Apr gives 1 Apr &lt;= 15 Apr, so the button is enabled. A latest date
        /// of 31 Mar disables it.
        /// </summary>
        protected bool IsNextMonthWithinDateRange => _currentlyDisplayedMonth.AddMonths(1).CompareTo(_latestDateAvailable) <= 0;

        protected bool IsPreviousMonthWithinDateRange
        {
            get
            {
                var previousMonth = _currentlyDisplayedMonth.AddMonths(-1);
                var earlyMonth = _earliestDateAvailable;

                // Compares month indices (year*12+month) and ignores the day. The earliest date
                // may fall mid-month while previousMonth is a 1st, so a plain date comparison
                // would wrongly exclude that month. Example: showing Apr 2024 with an earliest
                // date of 20 Mar 2024 gives equal indices, so the button is enabled.
                return previousMonth.Year * 12 + previousMonth.Month >= earlyMonth.Year * 12 + earlyMonth.Month;
            }
        }

        public IMvxCommand PreviousMonthChevronTappedCommand => new MvxCommand(() => { DecrementMonth(); });

        public IMvxCommand NextMonthChevronTappedCommand => new MvxCommand(() => { IncrementMonth(); });

        public IMvxCommand CalendarDaySelectedCommand => new MvxCommand<CalendarDayModel>((calendarDayModel) =>
        {
            // Unavailable cells and re-taps of the currently selected cell object are ignored.
            if (calendarDayModel.IsAvailable && _selectedCalendarDay != calendarDayModel)
            {
                if (_selectedCalendarDay != null)
                {
                    _selectedCalendarDay.IsSelected = false;
                }
                
                _selectedCalendarDay = calendarDayModel;
                _selectedCalendarDay.IsSelected = true;
                // The date is built from the displayed month and the cell's Day text.
                SelectedDate = new DateTime(CurrentlyDisplayedMonth.Year, CurrentlyDisplayedMonth.Month, int.Parse(_selectedCalendarDay.Day));
                // CalendarDayModel raises no notifications of its own, so the whole array is
                // re-announced for the view to redraw the selection.
                RaisePropertyChanged(() => CalendarItems);
            }
        });

        bool _isFifthRowVisible;
        public bool IsFifthRowVisible
        {
            get => _isFifthRowVisible;
            set
            {
                _isFifthRowVisible = value;
                RaisePropertyChanged(() => IsFifthRowVisible);
            }
        }

        bool _isSixthRowVisible;
        public bool IsSixthRowVisible
        {
            get => _isSixthRowVisible;
            set
            {
                _isSixthRowVisible = value;
                RaisePropertyChanged(() => IsSixthRowVisible);
            }
        }

        public CalendarViewModel()
        {
            // These defaults suit a five-row month until the first UpdateCalendarItems call sets
            // the real values.
            IsFifthRowVisible = true;
            IsSixthRowVisible = false;
        }

        public void SetData(CalendarModel model)
        {
            // Entries without a date are kept unchanged. Entries with a date are converted to New
            // Zealand time.
            _nzTimeDateResponses = model.Dates.Select(x =>
            {
                if (x.Date.HasValue)
                {
                    x.Date = x.Date.Value.ToNewZealandStandardTime();
                }
                
                return x;
            })
                .ToArray();
            // The array order is taken as given: the first entry is treated as the earliest and
            // the last as the latest, with no sorting. If the array is empty, or either end entry
            // has no date, nothing below runs and no month or cells are built.
            var start = _nzTimeDateResponses.FirstOrDefault()?.Date;
            var end = _nzTimeDateResponses.LastOrDefault()?.Date;

            if (start.HasValue && end.HasValue)
            {
                // The time of day is dropped, so the range bounds are midnight values.
                _earliestDateAvailable = new DateTime(start.Value.Year, start.Value.Month, start.Value.Day);
                _latestDateAvailable = new DateTime(end.Value.Year, end.Value.Month, end.Value.Day);

                if (model.FocusDate.HasValue)
                {
                    var focusDate = model.FocusDate.Value.ToNewZealandStandardTime();
                    CurrentlyDisplayedMonth = new DateTime(focusDate.Year, focusDate.Month, 1);
                }
                else
                {
                    CurrentlyDisplayedMonth = new DateTime(_earliestDateAvailable.Year, _earliestDateAvailable.Month, 1);
                }
            }
        }

        private void UpdateMonthTitle()
        {
            // Formatted with the current culture's month name, for example "March 2024".
            CurrentMonthTitle = _currentlyDisplayedMonth.ToString("MMMM yyyy");
        }

        private void IncrementMonth()
        {
            // Checks the bound flag, so navigation is allowed exactly when the chevron is shown as
            // enabled.
            if (IsNextMonthButtonEnabled)
            {
                CurrentlyDisplayedMonth = _currentlyDisplayedMonth.AddMonths(1);
            }
        }

        private void DecrementMonth()
        {
            if (IsPreviousMonthButtonEnabled)
            {
                CurrentlyDisplayedMonth = _currentlyDisplayedMonth.AddMonths(-1);
            }
        }

        private void UpdateChevrons()
        {
            IsPreviousMonthButtonEnabled = IsPreviousMonthWithinDateRange;
            IsNextMonthButtonEnabled = IsNextMonthWithinDateRange;
        }

        /// <summary>
        /// Lays out cells row by row, starting on Sunday. The weekday of the 1st gives the number
        /// of leading blank cells. Days are then numbered until the month ends, and the remaining
        /// cells stay blank. currentRow ends at the number of rows used. Example: 1 Mar 2024 is a
        /// Friday (5), so cells 0–4 are blank, day 1 sits in cell 5, day 31 in cell 35, and the
        /// month needs six rows.
        /// </summary>
        private void UpdateCalendarItems()
        {
            // A lazy query limited to the displayed month. It is re-evaluated for every cell that
            // looks up its day.
            var availableDates = _nzTimeDateResponses.Where(x => x.Date.HasValue ? x.Date.Value.Year == CurrentlyDisplayedMonth.Year && x.Date.Value.Month == CurrentlyDisplayedMonth.Month : false);

            int cellCounter = 0;
            int currentRow = 1;
            int daysCounter = 0;

            var calendarDayItems = new List<CalendarDayModel>();

            var calendar = CultureInfo.InvariantCulture.Calendar;

            var daysInMonth = calendar.GetDaysInMonth(CurrentlyDisplayedMonth.Year, CurrentlyDisplayedMonth.Month);
            // DayOfWeek runs from Sunday = 0 to Saturday = 6, which is also the column of the 1st.
            var displayOrder = (int)CurrentlyDisplayedMonth.DayOfWeek;
            // The value -1 means no cell is highlighted. A day is highlighted only when the
            // selected date lies in the displayed month. Before any choice, _selectedDate is the
            // default year-1 date, so nothing matches.
            int selectedDay = -1;
            if (CurrentlyDisplayedMonth.Year == _selectedDate.Year
                && CurrentlyDisplayedMonth.Month == _selectedDate.Month)
            {
                selectedDay = calendar.GetDayOfMonth(_selectedDate);
            }
            //42 cells in a month at most

            for (int i = 0; i < NumberConstants.Calendar.NumberOfCalendarItems; i++)
            {
                var calendarDayItem = new CalendarDayModel
                {
                    HasValue = false,
                    IsAvailable = false
                };

                var currentDay = daysCounter + 1;
                // Day 1 is placed only when the column reaches the 1st's weekday. After that,
                // every cell receives the next day until daysInMonth is reached.
                if (daysCounter == 0 && cellCounter == displayOrder
                    || daysCounter > 0)
                {
                    if (daysCounter < daysInMonth)
                    {
                        calendarDayItem.HasValue = true;
                        calendarDayItem.Day = string.Format("{0}", daysCounter + 1);
                        var dates = availableDates.Where(x => x.Date.Value.Day == currentDay);
                        if (dates != null && dates.Count() > 0)
                        {
                            calendarDayItem.IsAvailable = true;
                        }
                        if (selectedDay == currentDay)
                        {
                            calendarDayItem.IsSelected = true;
                            // The cells are new objects on every rebuild, so the stored selection
                            // is re-pointed to the new cell that carries the selected day.
                            _selectedCalendarDay = calendarDayItem;
                        }
                        daysCounter++;
                    }
                }

                calendarDayItems.Add(calendarDayItem);

                // Column 6 (Saturday) ends a row. The row count grows only if days remain to be
                // placed, so trailing blank rows are not counted.
                if (cellCounter == 6)
                {
                    cellCounter = 0;
                    if (daysCounter < daysInMonth)
                    {
                        currentRow++;
                    }
                }
                else
                {
                    cellCounter++;
                }
            }

            CalendarItems = calendarDayItems.ToArray();

            // Five rows show the fifth row only. Fewer rows hide both rows, for example February
            // 2015, which has 28 days and starts on a Sunday and so fills exactly four rows.
            if (currentRow == NumberConstants.Calendar.NumberOfCalendarRows)
            {
                IsSixthRowVisible = true;
                IsFifthRowVisible = true;
            }
            else if (currentRow == 5)
            {
                IsSixthRowVisible = false;
                IsFifthRowVisible = true;
            }
            else
            {
                IsSixthRowVisible = false;
                IsFifthRowVisible = false;
            }
        }
    }
}
