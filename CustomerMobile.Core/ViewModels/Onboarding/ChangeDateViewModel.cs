/*
 * Drives a screen where the customer moves an onboarding appointment to another day and to a
 * morning or afternoon slot. Prepare stores the entry point and the endpoint.
 * InitializeOnAppearing then fetches the available dates, copies the response's texts and
 * confirmation settings into bindable properties, and sets CurrentlyDisplayedMonth. That setter
 * rebuilds the month title, the chevrons and the calendar grid. Picking a day moves SelectedStep
 * from 1 to 2, and picking a slot moves it to 3 when a confirmation tick is required.
 * SubmitCommand posts the choice and either pushes the confirmation screen or shows an alert whose
 * completion closes this screen.
 */
using System;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.Models;
using CustomerMobile.Core.Models.Onboarding;
using CustomerMobile.Core.Models.WebResponses.Onboarding;
using CustomerMobile.Core.Navigation;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.Utilities;
using CustomerMobile.Core.ViewModels.Base;
using CustomerMobile.Core.ViewModels.General;
using Xamarin.Essentials;

namespace CustomerMobile.Core.ViewModels.Onboarding
{
    /// <summary>
    /// Receives its parameter through Prepare before InitializeOnAppearing runs, so _entryPoint and
    /// _endPoint are already set when the dates are fetched.
    /// </summary>
    public class ChangeDateViewModel : BaseModalViewModel, IMvxViewModel<ChangeDateViewModelParameter>
    {
        readonly ILocalizableStringsService _localizableStringsService;
        readonly IAlertService _alertService;
        readonly IOnboardingService _onboardingService;
        /// <summary>
        /// Last response from the available-dates call, kept while the load reads its headings,
        /// confirmation block, default slots and dates.
        /// </summary>
        AvailableDatesWebResponse _availableDatesWebResponse;
        /// <summary>
        /// Replaced with a new source on each fetch and cancelled by CloseSelf and
        /// DismissModalViews; once the await returns, the result of a cancelled fetch is ignored.
        /// </summary>
        CancellationTokenSource _cancellationTokenSource;
        /// <summary>
        /// Endpoint for fetching available dates, given through Prepare. The endpoint used for
        /// submitting comes from the dates response and is held in _changeDateUrlEndPoint.
        /// </summary>
        string _endPoint;
        /// <summary>
        /// Passed on to the confirmation screen after a successful submit; in Prepare it also
        /// decides whether this screen counts as modal.
        /// </summary>
        FlowEntryPoint _entryPoint;
        readonly ILoadingAnimationService _loadingAnimationService;
        string _changeDateUrlEndPoint;
        readonly IPhoneService _phoneService;
        readonly IExternalBrowserService _externalBrowserService;
        readonly IMvxNavigationService _navigationService;

        #region Calendar
        DateTime _earliestDateAvailable;
        DateTime _latestDateAvailable;
        /// <summary>
        /// The cell model currently marked as selected. UpdateCalendarItems re-points it at the
        /// fresh model when it rebuilds the grid for the month holding _selectedDate, and
        /// SubmitCommand reads its DateId.
        /// </summary>
        CalendarDayModel _selectedCalendarDay;
        /// <summary>
        /// Calendar date of the chosen day. It stays at the DateTime default until a day is picked,
        /// so no cell matches it before then.
        /// </summary>
        DateTime _selectedDate;
        /// <summary>
        /// The response's date entries after each Date has gone through ToNewZealandStandardTime;
        /// UpdateCalendarItems filters this array for the month being shown.
        /// </summary>
        DateWebResponse[] _nzTimeDateResponses;
        bool _isConfirmationRequired;
        OnboardingConfirmationItemViewModel[] _confirmationItems;
        string _htmlFooter;
        bool _isConfirmationTicked;
        string _confirmationTitleText;
        string _confirmationText;
        /// <summary>
        /// True only when the response's confirmation block asks for a checkbox. This adds step 3
        /// to the flow and makes the tick a condition for submitting.
        /// </summary>
        public bool IsConfirmationRequired
        {
            get => _isConfirmationRequired;
            set
            {
                _isConfirmationRequired = value;
                RaisePropertyChanged(() => IsConfirmationRequired);
            }
        }
        public OnboardingConfirmationItemViewModel[] ConfirmationItems
        {
            get => _confirmationItems;
            set
            {
                _confirmationItems = value;
                RaisePropertyChanged(() => ConfirmationItems);
            }
        }
        public string HtmlFooter
        {
            get => _htmlFooter;
            set
            {
                _htmlFooter = value;
                RaisePropertyChanged(() => HtmlFooter);
            }
        }
        /// <summary>
        /// Setting this also sets IsSubmitButtonEnabled to the same value, so ticking turns the
        /// button on and unticking turns it off. SubmitCommand still checks the step, the slot and
        /// the tick itself before sending anything.
        /// </summary>
        public bool IsConfirmationTicked
        {
            get => _isConfirmationTicked;
            set
            {
                _isConfirmationTicked = value;
                RaisePropertyChanged(() => IsConfirmationTicked);
                IsSubmitButtonEnabled = IsConfirmationTicked;
            }
        }
        public string ConfirmationTitleText
        {
            get => _confirmationTitleText;
            set
            {
                _confirmationTitleText = value;
                RaisePropertyChanged(() => ConfirmationTitleText);
            }
        }
        public string ConfirmationText
        {
            get => _confirmationText;
            set
            {
                _confirmationText = value;
                RaisePropertyChanged(() => ConfirmationText);
            }
        }
        bool _isLoading;
        public bool IsLoading
        {
            get => _isLoading;
            set
            {
                _isLoading = value;
                RaisePropertyChanged(() => IsLoading);
            }
        }
        bool _isDatePickerVisible;
        public bool IsDatePickerVisible
        {
            get => _isDatePickerVisible;
            set
            {
                _isDatePickerVisible = value;
                RaisePropertyChanged(() => IsDatePickerVisible);
            }
        }
        /// <summary>
        /// Chooses the close command that the alerts run on completion: DismissModalViews when
        /// true, CloseSelf when false.
        /// </summary>
        bool _isPresentedModally;
        public bool IsPresentedModally
        {
            get => _isPresentedModally;
            set
            {
                _isPresentedModally = value;
                RaisePropertyChanged(() => IsPresentedModally);
            }
        }
        string _loadingMessage;
        public string LoadingMessage
        {
            get => _loadingMessage;
            set
            {
                _loadingMessage = value;
                RaisePropertyChanged(() => LoadingMessage);
            }
        }
        DateTime _currentlyDisplayedMonth;
        /// <summary>
        /// Every assignment in this class builds this value on day 1 of a month, and AddMonths
        /// keeps that day. Setting it refreshes the title, then the chevrons, then the cells. It
        /// needs _earliestDateAvailable, _latestDateAvailable and _nzTimeDateResponses set first,
        /// and GetAvailableDatesAsync sets them before it assigns this property.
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
        /// <summary>
        /// Both chevron commands go through IncrementMonth or DecrementMonth, which do nothing
        /// while the matching button flag is false.
        /// </summary>
        public IMvxCommand PreviousMonthChevronTappedCommand
            => new MvxCommand(() => DecrementMonth());
        public IMvxCommand NextMonthChevronTappedCommand
            => new MvxCommand(() => IncrementMonth());
        /// <summary>
        /// Ignores days that offer neither slot, and ignores a tap on the day already selected
        /// (compared by reference). Otherwise it moves the selection mark and rebuilds
        /// _selectedDate. It then loads that day's slot texts and availability, and clears any slot
        /// choice and the submit button, because the slot chosen on the previous day may not exist
        /// on this one.
        /// </summary>
        public IMvxCommand CalendarDaySelectedCommand
            => new MvxCommand<CalendarDayModel>((CalendarDayModel calendarDayModel) =>
            {
                if (calendarDayModel.IsAmAvailable || calendarDayModel.IsPmAvailable)
                {
                    if (_selectedCalendarDay != calendarDayModel)
                    {
                        if (_selectedCalendarDay != null)
                        {
                            _selectedCalendarDay.IsSelected = false;
                        }
                        _selectedCalendarDay = calendarDayModel;
                        _selectedCalendarDay.IsSelected = true;
                        // Day is the one-based day text written by UpdateCalendarItems. For
                        // example, "14" gives the 14th of the month currently shown.
                        _selectedDate = new DateTime(CurrentlyDisplayedMonth.Year, CurrentlyDisplayedMonth.Month,
                                                    int.Parse(_selectedCalendarDay.Day));
                        AmOptionTitle = calendarDayModel.AvailableAmText;
                        PmOptionTitle = calendarDayModel.AvailablePmText;
                        AmOptionUnavailableMessage = calendarDayModel.UnavailableAmText;
                        PmOptionUnavailableMessage = calendarDayModel.UnavailablePmText;


                        // The cells are changed in place, so the grid is told to refresh without a
                        // new array being assigned.
                        RaisePropertyChanged(() => CalendarItems);
                        IsAmOptionSelected = false;
                        IsPmOptionSelected = false;
                        IsSubmitButtonEnabled = false;

                        IsAmOptionAvailable = _selectedCalendarDay.IsAmAvailable;
                        IsPmOptionAvailable = _selectedCalendarDay.IsPmAvailable;

                        // The step only moves forward here. Choosing another day after a slot
                        // therefore keeps step 3, while the slot flags above are cleared.
                        if (SelectedStep < 2)
                        {
                            SelectedStep = 2;
                        }
                    }
                }
            });

        public string YourCurrentDateTitle
        {
            get => _yourCurrentDateTitle;
            set
            {
                _yourCurrentDateTitle = value;
                RaisePropertyChanged(() => YourCurrentDateTitle);
            }
        }
        string _yourCurrentDateTitle;
        public string ScheduledDateValue
        {
            get => _scheduledDateValue;
            set
            {
                _scheduledDateValue = value;
                RaisePropertyChanged(() => ScheduledDateValue);
            }
        }
        string _scheduledDateValue;
        public string SelectNewDateTitle
        {
            get => _selectNewDateTitle;
            set
            {
                _selectNewDateTitle = value;
                RaisePropertyChanged(() => SelectNewDateTitle);
            }
        }
        string _selectNewDateTitle;
        public string SelectTimeTitle
        {
            get => _selectTimeTitle;
            set
            {
                _selectTimeTitle = value;
                RaisePropertyChanged(() => SelectTimeTitle);
            }
        }
        string _selectTimeTitle;
        public string AmOptionTitle
        {
            get => _amOptionTitle;
            set
            {
                _amOptionTitle = value;
                RaisePropertyChanged(() => AmOptionTitle);
            }
        }
        string _amOptionTitle;
        public string PmOptionTitle
        {
            get => _pmOptionTitle;
            set
            {
                _pmOptionTitle = value;
                RaisePropertyChanged(() => PmOptionTitle);
            }
        }
        string _pmOptionTitle;
        public string SubmitButtonTitle
        {
            get => _submitButtonTitle;
            set
            {
                _submitButtonTitle = value;
                RaisePropertyChanged(() => SubmitButtonTitle);
            }
        }
        string _submitButtonTitle;
        bool _isAmOptionSelected;
        public bool IsAmOptionSelected
        {
            get => _isAmOptionSelected;
            set
            {
                _isAmOptionSelected = value;
                RaisePropertyChanged(() => IsAmOptionSelected);
            }
        }
        bool _isPmOptionSelected;
        public bool IsPmOptionSelected
        {
            get => _isPmOptionSelected;
            set
            {
                _isPmOptionSelected = value;
                RaisePropertyChanged(() => IsPmOptionSelected);
            }
        }
        bool _isAmOptionAvailable;
        public bool IsAmOptionAvailable
        {
            get => _isAmOptionAvailable;
            set
            {
                _isAmOptionAvailable = value;
                RaisePropertyChanged(() => IsAmOptionAvailable);
            }
        }
        bool _isPmOptionAvailable;
        public bool IsPmOptionAvailable
        {
            get => _isPmOptionAvailable;
            set
            {
                _isPmOptionAvailable = value;
                RaisePropertyChanged(() => IsPmOptionAvailable);
            }
        }
        string _amOptionUnavailableMessage;
        public string AmOptionUnavailableMessage
        {
            get => _amOptionUnavailableMessage;
            set
            {
                _amOptionUnavailableMessage = value;
                RaisePropertyChanged(() => AmOptionUnavailableMessage);
            }
        }
        string _pmOptionUnavailableMessage;
        public string PmOptionUnavailableMessage
        {
            get => _pmOptionUnavailableMessage;
            set
            {
                _pmOptionUnavailableMessage = value;
                RaisePropertyChanged(() => PmOptionUnavailableMessage);
            }
        }
        /// <summary>
        /// Acts only after a day has been picked (step 2 or later) and only when the morning slot
        /// is open. It selects morning instead of afternoon. If a confirmation tick is required but
        /// not given, the button stays off and the step moves to 3 so the checkbox is shown.
        /// </summary>
        public IMvxCommand AmOptionSelected
            => new MvxCommand(() =>
            {
                if (SelectedStep > 1 && IsAmOptionAvailable)
                {
                    IsAmOptionSelected = true;
                    IsPmOptionSelected = false;
                    // Reduces to !IsConfirmationRequired || IsConfirmationTicked.
                    IsSubmitButtonEnabled = !IsConfirmationRequired || (IsConfirmationRequired && IsConfirmationTicked);

                    if (SelectedStep < 3 && IsConfirmationRequired)
                    {
                        SelectedStep = 3;
                    }
                }
            });
        /// <summary>
        /// Same as AmOptionSelected but for the afternoon slot, with the same step and confirmation
        /// rules.
        /// </summary>
        public IMvxCommand PmOptionSelected
            => new MvxCommand(() =>
            {
                if (SelectedStep > 1 && IsPmOptionAvailable)
                {
                    IsAmOptionSelected = false;
                    IsPmOptionSelected = true;
                    IsSubmitButtonEnabled = !IsConfirmationRequired || (IsConfirmationRequired && IsConfirmationTicked);

                    if (SelectedStep < 3 && IsConfirmationRequired)
                    {
                        SelectedStep = 3;
                    }
                }
            });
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
        /// Compares the first day of the next month with the last available date. For example, with
        /// March shown and a latest date of 10 April, 1 April is not later, so moving forward is
        /// allowed. With a latest date of 31 March, it is not allowed.
        /// </summary>
        protected bool IsNextMonthWithinDateRange
        {
            get => _currentlyDisplayedMonth
                     .AddMonths(1)
                     .CompareTo(_latestDateAvailable) <= 0;
        }

        /// <summary>
        /// Compares the first day of the previous month with the first day of the earliest date's
        /// month, so that month stays reachable even when the earliest date falls mid-month. For
        /// example, with an earliest date of 20 May and June shown, 1 May equals 1 May and going
        /// back is allowed. With May shown, 1 April is earlier and going back is blocked.
        /// </summary>
        protected bool IsPreviousMonthWithinDateRange
        {
            get => _currentlyDisplayedMonth
                            .AddMonths(-1)
                            .CompareTo(new DateTime(_earliestDateAvailable.Year, _earliestDateAvailable.Month, 1)) >= 0;
        }

        int _selectedStep;
        /// <summary>
        /// Position in the flow: 1 before any day is picked, 2 after a day, 3 after a slot when a
        /// confirmation tick is required. SubmitCommand accepts step 3 with confirmation, or step 2
        /// without it.
        /// </summary>
        public int SelectedStep
        {
            get => _selectedStep;
            set
            {
                _selectedStep = value;
                RaisePropertyChanged(() => SelectedStep);
            }
        }
        bool _isSubmitButtonEnabled;
        public bool IsSubmitButtonEnabled
        {
            get => _isSubmitButtonEnabled;
            set
            {
                _isSubmitButtonEnabled = value;
                RaisePropertyChanged(() => IsSubmitButtonEnabled);
            }
        }

        /// <summary>
        /// Set by UpdateCalendarItems from the number of rows the shown month spans, so the view
        /// can hide trailing rows that have no days.
        /// </summary>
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
        /// <summary>
        /// Checks in turn that a day is chosen, that the step matches the confirmation mode, that a
        /// slot is chosen and that any needed tick is given; if any check fails, the tap does
        /// nothing. The cell's DateId and the slot are sent to the endpoint taken from the dates
        /// response.
        /// </summary>
        public IMvxCommand SubmitCommand
            => new MvxCommand(async () =>
            {
                if (_selectedCalendarDay != null)
                {
                    if ((SelectedStep == 3 && IsConfirmationRequired) || (SelectedStep == 2 && !IsConfirmationRequired))
                    {
                        if (IsAmOptionSelected || IsPmOptionSelected)
                        {
                            if ((IsConfirmationRequired && IsConfirmationTicked) || !IsConfirmationRequired)
                            {
                                // Without a connection, the maintenance check runs instead. The
                                // general error is shown only when that check returns false.
                                if (_onboardingService.CheckConnection(null))
                                {
                                    // The loading animation is skipped while the view is in the
                                    // background, both when starting and when stopping it.
                                    if (!ViewEnteredBackground)
                                    {
                                        _loadingAnimationService.Start(_localizableStringsService.GetStringForKey("GenericLoadingTitle"), true, false);
                                    }
                                    // Morning is sent as 1, and anything else as 2. The guard
                                    // above makes sure one of the two slots is selected, so 2
                                    // always means afternoon.
                                    var webResponse = await _onboardingService.SubmitDateChangeAsync(_changeDateUrlEndPoint, _selectedCalendarDay.DateId, IsAmOptionSelected ? 1 : 2);
                                    if (!ViewEnteredBackground)
                                    {
                                        _loadingAnimationService.Stop();
                                    }
                                    if (webResponse != null)
                                    {
                                        // An error message sent by the server is shown as it is,
                                        // and the alert's completion closes this screen in the way
                                        // IsPresentedModally selects.
                                        if (!string.IsNullOrWhiteSpace(webResponse.ErrorMessage))
                                        {
                                            _alertService.DisplayAlertWithCompletionBlock(null, webResponse.ErrorMessage,
                                                                                          _localizableStringsService.GetStringForKey("AlertOkText"),
                                                                                          IsPresentedModally ? DismissModalViews : CloseSelf);
                                        }
                                        else
                                        {
                                            //Navigate to confirmation screen
                                            var parameter = new OnboardingConfirmationViewModelParameter()
                                            {
                                                UrlEndPoint = null,
                                                Title = webResponse.Title,
                                                Description = webResponse.Content,
                                                ConfirmationMessage = webResponse.ConfirmationMessage,
                                                Footer = webResponse.Footer,
                                                IsPresentedModally = false,
                                                EntryPoint = _entryPoint,
                                                ScreenType = ConfirmationScreenType.Preloaded
                                            };
                                            // The response already holds the confirmation content,
                                            // so the next screen gets it as Preloaded with no
                                            // endpoint to fetch from. It is pushed rather than
                                            // presented modally.
                                            await _navigationService.Navigate<OnboardingConfirmationViewModel, OnboardingConfirmationViewModelParameter>(parameter, MvxBundleCreator.GetNavigationBundle(NavigationType.Push, true));
                                        }
                                    }
                                    else
                                    {
                                        // A null submit response is treated as a general API
                                        // error, and the alert's completion closes the screen.
                                        _alertService.DisplayAlertWithCompletionBlock(null, _localizableStringsService.GetStringForKey("GeneralAPIErrorMessage"),
                                                                                      _localizableStringsService.GetStringForKey("AlertOkText"),
                                                                                      IsPresentedModally ? DismissModalViews : CloseSelf);
                                    }
                                }
                                else if(!(await CheckAndHandleDownForMaintenance(false)))
                                {
                                    _alertService.DisplayAlertWithCompletionBlock(null, _localizableStringsService.GetStringForKey("GeneralAPIErrorMessage"),
                                                                                  _localizableStringsService.GetStringForKey("AlertOkText"),
                                                                                  IsPresentedModally ? DismissModalViews : CloseSelf);
                                }
                            }
                        }
                    }
                }
            });
        #endregion

        /// <summary>
        /// Called with the navigation parameter before the screen appears. Every entry point except
        /// TrackYourOrder treats this screen as modal, which decides how the error alerts close it.
        /// </summary>
        public void Prepare(ChangeDateViewModelParameter parameter)
        {
            _entryPoint = parameter.EntryPoint;
            _endPoint = parameter.EndPoint;
            IsPresentedModally = parameter.EntryPoint != FlowEntryPoint.TrackYourOrder;
        }

        /// <summary>
        /// Base initialization finishes before the dates are fetched, and the fetch runs again on
        /// every call of this method.
        /// </summary>
        public override async Task InitializeOnAppearing()
        {
            await base.InitializeOnAppearing();
            await GetAvailableDatesAsync(_endPoint);
        }

        /// <summary>
        /// Starts at step 1 with both slots open, the submit button off, the loading state shown
        /// and the date picker hidden until dates arrive. The grid starts with five rows visible
        /// until UpdateCalendarItems decides otherwise.
        /// </summary>
        public ChangeDateViewModel(ILocalizableStringsService localizableStringsService, IOnboardingService onboardingService, IAlertService alertService,
                                   ILoadingAnimationService loadingAnimationService, IPhoneService phoneService, IExternalBrowserService externalBrowserService,
                                   IMvxNavigationService navigationService)
        {
            _localizableStringsService = localizableStringsService;
            _alertService = alertService;
            _onboardingService = onboardingService;
            _loadingAnimationService = loadingAnimationService;
            _phoneService = phoneService;
            _externalBrowserService = externalBrowserService;
            // Only the navigation service is checked for null; the other services are stored as
            // given.
            _navigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));
            LoadingMessage = localizableStringsService.GetStringForKey("ChangeDateLoadingMessage");
            SelectedStep = 1;
            IsAmOptionAvailable = true;
            IsPmOptionAvailable = true;
            IsSubmitButtonEnabled = false;
            IsLoading = true;
            IsDatePickerVisible = false;
            IsFifthRowVisible = true;
            IsSixthRowVisible = false;
        }
        /// <summary>
        /// Loads the dates and screen texts for the given endpoint, and returns without changing
        /// anything when there is no connection. An error message in the response shows an alert
        /// that closes the screen. A null response does the same, unless the maintenance check
        /// handles it. Otherwise the texts, confirmation block, default slot titles and date range
        /// are applied, and the opening month is shown.
        /// </summary>
        public async Task GetAvailableDatesAsync(string endPoint)
        {
            if (_onboardingService.CheckConnection(null))
            {
                IsLoading = true;

                _cancellationTokenSource = new CancellationTokenSource();
                _availableDatesWebResponse = await _onboardingService.GetAvailableDatesAsync(endPoint, _cancellationTokenSource.Token);
                // The loading state ends before the cancellation check, so it is cleared whether
                // or not the result is used.
                IsLoading = false;

                if (!_cancellationTokenSource.IsCancellationRequested)
                {
                    if (_availableDatesWebResponse != null)
                    {
                        if (!string.IsNullOrWhiteSpace(_availableDatesWebResponse.ErrorMessage))
                        {
                            _alertService.DisplayAlertWithCompletionBlock(null, _availableDatesWebResponse.ErrorMessage,
                                                                          _localizableStringsService.GetStringForKey("Ok"),
                                                                          IsPresentedModally ? DismissModalViews : CloseSelf);
                        }
                        else
                        {
                            IsDatePickerVisible = true;
                            Title = _availableDatesWebResponse.Heading;
                            YourCurrentDateTitle = _availableDatesWebResponse.SubHeading;
                            ScheduledDateValue = _availableDatesWebResponse.Description;
                            // This endpoint, not _endPoint, is the one SubmitCommand posts the new
                            // date to.
                            _changeDateUrlEndPoint = _availableDatesWebResponse.ChangeDateUrl;

                            SubmitButtonTitle = _availableDatesWebResponse.SubmitButtonTitle;
                            SelectNewDateTitle = _availableDatesWebResponse.SelectNewDateTitle;
                            SelectTimeTitle = _availableDatesWebResponse.SelectTimeTitle;

                            // Confirmation state is rebuilt on each load. The required flag is
                            // reset to false. Items are collected whenever the response lists any,
                            // and the footer is taken whenever a confirmation block exists, even
                            // if no checkbox is required.
                            var confirmationItems = new List<OnboardingConfirmationItemViewModel>();
                            IsConfirmationRequired = false;
                            if (_availableDatesWebResponse.Confirmation != null)
                            {
                                if(_availableDatesWebResponse.Confirmation.ConfirmationItems != null && _availableDatesWebResponse.Confirmation.ConfirmationItems.Length > 0)
                                {
                                    foreach(ConfirmationItem confirmationItem in _availableDatesWebResponse.Confirmation.ConfirmationItems)
                                    {
                                            confirmationItems.Add(new OnboardingConfirmationItemViewModel()
                                                {
                                                    Title = confirmationItem.Title,
                                                    Value = confirmationItem.Value
                                                });
                                    }
                                }
                                HtmlFooter = _availableDatesWebResponse.Confirmation.Footer;
                                if (_availableDatesWebResponse.Confirmation.IsCheckBoxRequired != null)
                                {
                                    // IsCheckBoxRequired is nullable. Null and false both leave
                                    // the confirmation step off, and the title and description are
                                    // read only in the true case.
                                    if (_availableDatesWebResponse.Confirmation.IsCheckBoxRequired == true)
                                    {
                                        IsConfirmationRequired = true;
                                        ConfirmationTitleText = _availableDatesWebResponse.Confirmation.Title;
                                        ConfirmationText = _availableDatesWebResponse.Confirmation.Description;
                                    }
                                }
                            }
                            ConfirmationItems = confirmationItems.ToArray();

                            // Each load starts with the tick cleared, which also turns the submit
                            // button off through the IsConfirmationTicked setter.
                            IsConfirmationTicked = false;
                            // Default slot titles shown before any day is picked, taken from the
                            // first entries typed Morning and Afternoon. Picking a day replaces
                            // them with that day's own texts.
                            if (_availableDatesWebResponse.DefaultSlots != null)
                            {
                                AmOptionTitle = _availableDatesWebResponse.DefaultSlots
                                                .FirstOrDefault(x => x.Type.Equals("Morning"))
                                                .AvailableText;
                                PmOptionTitle = _availableDatesWebResponse.DefaultSlots
                                                .FirstOrDefault(x => x.Type.Equals("Afternoon"))
                                                .AvailableText;
                            }

                            // Each Date is converted in place on the response's own objects, so
                            // _availableDatesWebResponse.Dates holds the converted values too.
                            // Entries without a date are kept unchanged.
                            _nzTimeDateResponses = _availableDatesWebResponse
                                                   .Dates
                                                   .Select(x =>
                                                   {
                                                       if (x.Date.HasValue)
                                                           x.Date = x.Date.Value.ToNewZealandStandardTime();
                                                       return x;
                                                   }).ToArray();
                            // The earliest and latest dates are the first and last entries, in the
                            // order the response lists them. If the list is empty or either end
                            // has no date, the range and the shown month are not set, and no
                            // calendar is built.
                            var earliestDate = _nzTimeDateResponses.FirstOrDefault()?.Date;
                            var latestDate = _nzTimeDateResponses.LastOrDefault()?.Date;
                            if (earliestDate != null && latestDate != null)
                            {
                                // The time of day is dropped, so the range checks compare whole
                                // dates.
                                _earliestDateAvailable = new DateTime(earliestDate.Value.Year,
                                                                      earliestDate.Value.Month,
                                                                      earliestDate.Value.Day);
                                _latestDateAvailable = new DateTime(latestDate.Value.Year,
                                                                    latestDate.Value.Month,
                                                                    latestDate.Value.Day);
                                // A FocusDate, converted the same way, picks the opening month.
                                // Without one, the calendar opens on the month of the earliest
                                // date.
                                if (_availableDatesWebResponse.FocusDate != null)
                                {
                                    var focusDate = _availableDatesWebResponse.FocusDate.Value.ToNewZealandStandardTime();
                                    CurrentlyDisplayedMonth = new DateTime(focusDate.Year, focusDate.Month, 1);
                                }
                                else
                                {
                                    CurrentlyDisplayedMonth = new DateTime(_earliestDateAvailable.Year,
                                                                       _earliestDateAvailable.Month, 1);
                                }
                            }
                        }
                    }
                    else if(!(await CheckAndHandleDownForMaintenance(false)))
                    {
                        // Reached when the response is null and the maintenance check returns
                        // false; the alert's completion closes the screen.
                        _alertService.DisplayAlertWithCompletionBlock(null, _localizableStringsService.GetStringForKey("GeneralAPIErrorMessage"),
                                                                      _localizableStringsService.GetStringForKey("Ok"),
                                                                      IsPresentedModally ? DismissModalViews : CloseSelf);
                    }
                }
            }
        }

        void UpdateMonthTitle()
        {
            // Formats with the current culture as the full month name followed by a four-digit
            // year.
            CurrentMonthTitle = _currentlyDisplayedMonth.ToString("MMMM yyyy");
        }

        /// <summary>
        /// Guarded by the button flag, so a tap past the available range leaves the month
        /// unchanged.
        /// </summary>
        void IncrementMonth()
        {
            if (IsNextMonthButtonEnabled)
            {
                CurrentlyDisplayedMonth = _currentlyDisplayedMonth.AddMonths(1);
            }
        }

        void DecrementMonth()
        {
            if (IsPreviousMonthButtonEnabled)
            {
                CurrentlyDisplayedMonth = _currentlyDisplayedMonth.AddMonths(-1);
            }
        }

        /// <summary>
        /// Runs after each month change, so the chevrons follow the range checks for the new month.
        /// </summary>
        void UpdateChevrons()
        {
            IsPreviousMonthButtonEnabled = IsPreviousMonthWithinDateRange;
            IsNextMonthButtonEnabled = IsNextMonthWithinDateRange;
        }

        /// <summary>
        /// Builds one cell per grid slot, with weeks running Sunday to Saturday because casting
        /// DayOfWeek gives Sunday as 0. Cells before the month's first weekday and after its last
        /// day stay empty, with HasValue false. Each filled cell takes its slot availability, texts
        /// and DateId from the response entry with the same day number, if there is one. rowNumber
        /// counts the rows that hold at least one day.
        /// </summary>
        void UpdateCalendarItems()
        {
            // A deferred query, so each Any and FirstOrDefault call below runs the filter again
            // over _nzTimeDateResponses.
            var monthlyDates = _nzTimeDateResponses.Where(x =>
            {
                if (x.Date.HasValue)
                {
                    if (x.Date.Value.Year == CurrentlyDisplayedMonth.Year)
                        return x.Date.Value.Month == CurrentlyDisplayedMonth.Month;
                    return false;
                }
                return false;
            });
            var dayOfWeek = 0;
            var rowNumber = 1;
            var dayCounter = 0;

            var calendarDayModels = new List<CalendarDayModel>();

            Calendar currentCalendar = System.Globalization.CultureInfo.InvariantCulture.Calendar;
            var monthlyDaysCount = currentCalendar.GetDaysInMonth(CurrentlyDisplayedMonth.Year, CurrentlyDisplayedMonth.Month);
            var firstDayOfWeek = (int)CurrentlyDisplayedMonth.DayOfWeek;
            // Day of the month to mark as selected when the shown month holds _selectedDate;
            // otherwise -1, so no cell matches.
            var selectedDay = -1;
            if (CurrentlyDisplayedMonth.Year == _selectedDate.Year)
            {
                if (CurrentlyDisplayedMonth.Month == _selectedDate.Month)
                {
                    selectedDay = currentCalendar.GetDayOfMonth(_selectedDate);
                }
            }
            for (int i = 0; i < NumberConstants.Calendar.NumberOfCalendarItems; i++)
            {
                var calendarDayModel = new CalendarDayModel()
                {
                    HasValue = false,
                    IsAmAvailable = false,
                    IsPmAvailable = false
                };
                // Filling starts at the cell whose weekday equals the month's first weekday, then
                // continues on every later cell until all days are used. For example, a 31-day
                // month starting on a Wednesday fills cells 3 to 33 and leaves the first three
                // empty.
                if (dayCounter == 0 && dayOfWeek == firstDayOfWeek || dayCounter > 0)
                {
                    if (dayCounter < monthlyDaysCount)
                    {
                        // IsHead marks the first filled cell of a row (the 1st or a Sunday).
                        // IsTail marks the last one (the month's final day or a Saturday).
                        calendarDayModel.IsHead = dayCounter == 0 || dayOfWeek == 0;
                        calendarDayModel.IsTail = dayCounter == (monthlyDaysCount - 1) || dayOfWeek == 6;
                        calendarDayModel.HasValue = true;
                        calendarDayModel.Day = $"{dayCounter + 1}";
                        if (monthlyDates.Any())
                        {
                            var dateListItem = monthlyDates.FirstOrDefault(x => x.Date.Value.Day == dayCounter + 1);
                            if (dateListItem != null)
                            {
                                // Reads the first Morning and the first Afternoon slot of the
                                // entry. A null Available counts as unavailable, and a missing
                                // DateId becomes 0.
                                var morningSlot = dateListItem.Slots.Where(x => x.Type.Equals("Morning")).First();
                                var afterNoonSlot = dateListItem.Slots.Where(x => x.Type.Equals("Afternoon")).First();
                                calendarDayModel.IsAmAvailable = morningSlot.Available.HasValue ?
                                                                    morningSlot.Available.Value : false;
                                calendarDayModel.IsPmAvailable = afterNoonSlot.Available.HasValue ?
                                                                    afterNoonSlot.Available.Value : false;
                                calendarDayModel.AvailableAmText = morningSlot.AvailableText;
                                calendarDayModel.AvailablePmText = afterNoonSlot.AvailableText;
                                calendarDayModel.UnavailableAmText = morningSlot.UnavailableText;
                                calendarDayModel.UnavailablePmText = afterNoonSlot.UnavailableText;
                                calendarDayModel.DateId = dateListItem.DateId.HasValue ?
                                                          dateListItem.DateId.Value : 0;
                            }
                        }
                        // When the grid is rebuilt for the month holding the chosen day, the new
                        // cell is marked and _selectedCalendarDay follows it, so the selection
                        // survives moving away from that month and back.
                        if (selectedDay == dayCounter + 1)
                        {
                            calendarDayModel.IsSelected = true;
                            _selectedCalendarDay = calendarDayModel;
                        }
                        dayCounter++;
                    }
                }
                calendarDayModels.Add(calendarDayModel);
                // After each Saturday cell the weekday wraps to Sunday, and a new row is counted
                // only if days remain. In the 31-day Wednesday example, rows are added after the
                // Saturdays holding days 4, 11, 18 and 25, giving 5. The Saturday after day 31
                // adds no row.
                if (dayOfWeek == 6)
                {
                    dayOfWeek = 0;
                    if (dayCounter < monthlyDaysCount) rowNumber++;
                }
                else
                {
                    dayOfWeek++;
                }
            }
            CalendarItems = calendarDayModels.ToArray();
            // A count equal to NumberOfCalendarRows shows both the fifth and sixth rows, a count
            // of exactly 5 shows only the fifth, and any other count hides both.
            if (rowNumber == NumberConstants.Calendar.NumberOfCalendarRows)
            {
                IsSixthRowVisible = true;
                IsFifthRowVisible = true;
            }
            else if (rowNumber == 5)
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

        /// <summary>
        /// Both close paths cancel a pending date fetch before closing, so a late response is not
        /// applied to a closed screen.
        /// </summary>
        public override IMvxAsyncCommand CloseSelf => new MvxAsyncCommand(() =>
        {
            CancelWebRequest();
            return base.CloseSelf.ExecuteAsync();
        });

        public override IMvxAsyncCommand DismissModalViews => new MvxAsyncCommand(() =>
        {
            CancelWebRequest();
            return base.DismissModalViews.ExecuteAsync();
        });

        /// <summary>
        /// The token source exists only once a fetch has started, hence the null-conditional call;
        /// the loading state is cleared as well.
        /// </summary>
        void CancelWebRequest()
        {
            _cancellationTokenSource?.Cancel();
            IsLoading = false;
        }

        /// <summary>
        /// Handles a link tapped in the HTML content. https links open in the in-app authenticated
        /// web view, titled with the TrackYourOrderTitle string. tel: links go to the phone
        /// service, and anything else goes to the external browser. Both prefix checks are
        /// case-sensitive.
        /// </summary>
        public async Task PerformHtmlAction(string link)
        {
            if (link.StartsWith("https://"))
            {
                var navigateParam = new AuthenticatedWebViewModelParameter()
                {
                    UrlString = link,
                    Title = _localizableStringsService.GetStringForKey("TrackYourOrderTitle"),
                    WebViewType = WebViewType.Website,
                    RefreshOnExit = false
                };
                await _navigationService
                    .Navigate<AuthenticatedWebViewModel, AuthenticatedWebViewModelParameter>(navigateParam);
            }
            else if (link.StartsWith("tel:"))
            {
                _phoneService.Call(link);
            }
            else
            {
                _externalBrowserService.OpenUrl(link);
            }
        }
    }
}
