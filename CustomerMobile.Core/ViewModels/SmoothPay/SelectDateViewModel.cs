/*
 * Drives one step of a multi-step form in which the user picks a date from a calendar. SetData
 * builds the step header and a CalendarViewModel whose callback points back to this view model.
 * When the calendar reports a date, SelectedDate marks the step as having a value and passes the
 * date on to an optional outer callback. StepViewModel, which the frequency step also uses, holds
 * the step label, the title and a flag the view binds to show completion.
 */
using System;
using CustomerMobile.Core.ViewModels.Controls;
using MvvmCross.ViewModels;

namespace CustomerMobile.Core.ViewModels.SmoothPay
{
    public class StepViewModel : MvxViewModel
    {
        string _step;
        public string Step
        {
            get => _step;
            set
            {
                _step = value;
                RaisePropertyChanged(() => Step);
            }
        }

        bool _hasValue;
        public bool HasValue
        {
            get => _hasValue;
            set
            {
                _hasValue = value;
                RaisePropertyChanged(() => HasValue);
            }
        }

        string _title;
        public string Title
        {
            get => _title;
            set
            {
                _title = value;
                RaisePropertyChanged(() => Title);
            }
        }
    }

    public class SelectDateViewModel : MvxViewModel, ICalendarViewModelCallBack
    {
        /// <summary>
        /// Held weakly so this view model does not keep its owner alive. The getter returns null
        /// once the target is collected or if none was set, so the owner must keep its own
        /// reference for notifications to arrive.
        /// </summary>
        WeakReference<ICalendarViewModelCallBack> _callback;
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
            set
            {
                _callback = new WeakReference<ICalendarViewModelCallBack>(value);
            }
        }

        StepViewModel _stepViewModel;
        public StepViewModel StepViewModel
        {
            get => _stepViewModel;
            set
            {
                _stepViewModel = value;
                RaisePropertyChanged(() => StepViewModel);
            }
        }

        DateTime? _selectedDate;
        public DateTime? SelectedDate
        {
            get => _selectedDate;
            set
            {
                _selectedDate = value;
                // Dereferences _stepViewModel, so SetData must run before any date is selected.
                _stepViewModel.HasValue = _selectedDate.HasValue && _selectedDate.HasValue;
                // Setting the date to null updates the flag but does not notify the outer
                // callback.
                if (CallBack != null && _selectedDate.HasValue)
                {
                    CallBack.DidSelectDate(_selectedDate.Value);
                }
                RaisePropertyChanged(() => SelectedDate);
            }
        }

        CalendarViewModel _calendarViewModel;
        public CalendarViewModel CalendarViewModel
        {
            get => _calendarViewModel;
            set
            {
                _calendarViewModel = value;
                RaisePropertyChanged(() => CalendarViewModel);
            }
        }

        /// <summary>
        /// Must be called before any selection. The calendar's callback is this object, so its
        /// picks come back through DidSelectDate.
        /// </summary>
        public void SetData(string step, string title, CalendarModel data)
        {
            _stepViewModel = new StepViewModel
            {
                Title = title,
                Step = step,
                HasValue = false
            };

            var viewModel = new CalendarViewModel();
            viewModel.SetData(data);
            viewModel.CallBack = this;
            CalendarViewModel = viewModel;
        }

        /// <summary>
        /// Called by the calendar. It goes through the SelectedDate setter, so the step flag, the
        /// outer callback and the change notification all fire.
        /// </summary>
        public void DidSelectDate(DateTime dateTime)
        {
            SelectedDate = dateTime;
        }
    }
}
