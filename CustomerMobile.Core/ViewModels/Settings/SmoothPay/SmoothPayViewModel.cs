/*
 * Drives the SmoothPay screen: it loads the screen's texts, payment frequencies and dates from the
 * service, lets the user pick a frequency and a date, then pushes the bank payment screen with
 * those choices. GetSmoothPay runs when the view appears; it fills the title texts and builds two
 * child view models, registering itself as their callback. Their selections come back through
 * DidSelectFrequency and DidSelectDate, which recompute IsSubmitButtonEnabled. Submit either
 * starts a new bank payment straight away or, when a bank account is already saved, first shows a
 * popup offering both choices. Closing or dismissing cancels a pending load so that its result is
 * ignored.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Newtonsoft.Json;
using CustomerMobile.Core.Models.WebResponses;
using CustomerMobile.Core.Models.WebResponses.SmoothPay;
using CustomerMobile.Core.Navigation;
using CustomerMobile.Core.ViewModels.Base;
using CustomerMobile.Core.ViewModels.Controls;
using CustomerMobile.Core.ViewModels.Form;
using CustomerMobile.Core.ViewModels.SmoothPay;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.Utilities;

namespace CustomerMobile.Core.ViewModels.Settings.SmoothPay
{
    public class SmoothPayViewModel : BaseModalViewModel, ICalendarViewModelCallBack, ISelectPaymentFrequencyViewModelCallback
    {
        #region Services

        private ILocalizableStringsService _localizableStringsService;
        private IAlertService _alertService;
        private ISmoothPayService _smoothPayService;
        /// <summary>
        /// Replaced on every GetSmoothPay call. CancelWebRequest cancels the latest one, and
        /// GetSmoothPay checks it after the await so that a result arriving after closing is
        /// dropped.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;
        /// <summary>
        /// Last response received. SubmitCommand reads HasBankAccountSaved and the popup texts from
        /// it, so a successful load must have happened before submit runs.
        /// </summary>
        private SmoothPayWebResponse _smoothPayResponse;
        private ILoadingAnimationService _loadingAnimationService;
        private ISettingsService _settingsService;

        #endregion Services

        #region Navigation

        private readonly IMvxNavigationService _navigationService;

        #endregion Navigation

        #region Proterty Getter and Setter

        private SelectDateViewModel _selectDateViewModel;
        /// <summary>
        /// Setting this also assigns this view model as the child's CallBack, so the value must not
        /// be null. GetSmoothPay sets it after each successful load.
        /// </summary>
        public SelectDateViewModel SelectDateViewModel
        {
            get { return _selectDateViewModel; }
            set 
            { 
                _selectDateViewModel = value;
                _selectDateViewModel.CallBack = this;
                RaisePropertyChanged(() => SelectDateViewModel);
            }
        }

        private SelectPaymentFrequencyViewModel _selectPaymentFrequencyViewModel;
        /// <summary>
        /// Follows the same pattern as SelectDateViewModel: the setter wires this view model as the
        /// callback, which is how DidSelectFrequency gets called here.
        /// </summary>
        public SelectPaymentFrequencyViewModel SelectPaymentFrequencyViewModel
        {
            get { return _selectPaymentFrequencyViewModel; }
            set
            {
                _selectPaymentFrequencyViewModel = value;
                _selectPaymentFrequencyViewModel.CallBack = this;
                RaisePropertyChanged(() => SelectPaymentFrequencyViewModel);
            }
        }

        private string _submitTitle;
        public string SubmitTitle
        {
            get { return _submitTitle; }
            set
            {
                _submitTitle = value;
                RaisePropertyChanged(() => SubmitTitle);
            }
        }

        private string _header;
        public string Header
        {
            get { return _header; }
            set
            {
                _header = value;
                RaisePropertyChanged(() => Header);
            }
        }

        /// <summary>
        /// True from construction until the first response arrives; CancelWebRequest also clears
        /// it.
        /// </summary>
        private bool _isLoading;
        public bool IsLoading
        {
            get { return _isLoading; }
            set
            {
                _isLoading = value;
                RaisePropertyChanged(() => IsLoading);
            }
        }

        /// <summary>
        /// Set in Prepare. On a load error it decides whether the alert's completion dismisses the
        /// modal views or only closes this screen.
        /// </summary>
        private bool _isPresentedModally;
        public bool IsPresentedModally
        {
            get { return _isPresentedModally; }
            set
            {
                _isPresentedModally = value;
                RaisePropertyChanged(() => IsPresentedModally);
            }
        }

        private string _loadingMessage;
        public string LoadingMessage
        {
            get { return _loadingMessage; }
            set
            {
                _loadingMessage = value;
                RaisePropertyChanged(() => LoadingMessage);
            }
        }

        /// <summary>
        /// Starts false and is recomputed only by ToogleSubmitButton.
        /// </summary>
        private bool _isSubmitButtonEnabled;
        public bool IsSubmitButtonEnabled
        {
            get { return _isSubmitButtonEnabled; }
            set
            {
                _isSubmitButtonEnabled = value;
                RaisePropertyChanged(() => IsSubmitButtonEnabled);
            }
        }

        private bool _isSelectedFrequency;
        public bool IsSelectedFrequency
        {
            get { return _isSelectedFrequency; }
            set
            {
                _isSelectedFrequency = value;
                RaisePropertyChanged(() => IsSelectedFrequency);
            }
        }

        #endregion Proterty Getter and Setter

        #region Command

        public IMvxCommand SubmitCommand
        {
            get
            {
                return new MvxCommand(async () =>
                {
                    // With a saved bank account, the popup's ButtonRight and ButtonLeft texts are
                    // passed where other screens pass the confirm and cancel texts, with CreateNew
                    // and ChooseExisting as the two completions. Without a saved account,
                    // CreateNew runs directly.
                    if (_smoothPayResponse.HasBankAccountSaved)
                    {
                        _alertService.DisplayConfirmationWithCompletionBlock(null, _smoothPayResponse.Popup.Description, _smoothPayResponse.Popup.ButtonRight, _smoothPayResponse.Popup.ButtonLeft, CreateNew, ChooseExisting);
                    }
                    else
                    {
                        CreateNew.Execute();
                    }
                });
            }
        }

        public IMvxCommand CreateNew
        {
            get
            {
                return new MvxCommand(() =>
                {
                    // Built from the current selections. SelectedDate.Value needs a selected date
                    // and SelectedFrequency needs a chosen option, both of which
                    // IsSubmitButtonEnabled tracks. Prepopulate is false here.
                    var param = new SmoothPayBankPaymentViewModelParameter
                    {
                        PaymentFrequency = SelectPaymentFrequencyViewModel.SelectedFrequency.Type,
                        Date = SelectDateViewModel.SelectedDate.Value,
                        Amount = SelectPaymentFrequencyViewModel.SelectedFrequency.Amount,
                        Prepopulate = false
                    };

                    _navigationService.Navigate<SmoothPayBankPaymentViewModel, SmoothPayBankPaymentViewModelParameter>(param, MvxBundleCreator.GetNavigationBundle(NavigationType.Push, true));
                });
            }
        }

        public IMvxCommand ChooseExisting
        {
            get
            {
                return new MvxCommand(() =>
                {
                    // Identical to the CreateNew parameter except that Prepopulate is true.
                    var param = new SmoothPayBankPaymentViewModelParameter
                    {
                        PaymentFrequency = SelectPaymentFrequencyViewModel.SelectedFrequency.Type,
                        Date = SelectDateViewModel.SelectedDate.Value,
                        Amount = SelectPaymentFrequencyViewModel.SelectedFrequency.Amount,
                        Prepopulate = true
                    };

                    _navigationService.Navigate<SmoothPayBankPaymentViewModel, SmoothPayBankPaymentViewModelParameter>(param, MvxBundleCreator.GetNavigationBundle(NavigationType.Push, true));
                });
            }
        }

        #endregion Command

        #region Constructor

        public SmoothPayViewModel(ILocalizableStringsService localizableStringsService, IAlertService alertService, ILoadingAnimationService loadingAnimationService, ISettingsService settingsService, ISmoothPayService smoothPayService, IMvxNavigationService navigationService)
        {
            _localizableStringsService = localizableStringsService;
            _alertService = alertService;
            _smoothPayService = smoothPayService;
            _loadingAnimationService = loadingAnimationService;
            _navigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));
            // Submit stays disabled and the screen reports loading until GetSmoothPay has data and
            // both selections have been made.
            IsSubmitButtonEnabled = false;
            IsSelectedFrequency = false;
            _settingsService = settingsService;
            IsLoading = true;
        }

        #endregion Constructor

        #region BaseViewModel

        /// <summary>
        /// MvvmCross calls Prepare during navigation, before the view appears, so
        /// IsPresentedModally is already true when GetSmoothPay runs.
        /// </summary>
        public override void Prepare()
        {
            base.Prepare();
            IsPresentedModally = true;
        }

        public override async Task InitializeOnAppearing()
        {
            await base.InitializeOnAppearing();
            // The base initialization is awaited first; each appearance then starts a new load
            // with a new token source.
            await GetSmoothPay();
        }

        public async Task GetSmoothPay()
        {
            if (_smoothPayService.CheckConnection())
            {
                // The animation is skipped while the view is in the background, but IsLoading is
                // still set so bindings can show progress.
                if (!ViewEnteredBackground)
                {
                    _loadingAnimationService.Start(_localizableStringsService.GetStringForKey("GenericLoadingTitle"));
                }
                IsLoading = true;
                _cancellationTokenSource = new CancellationTokenSource();
                _smoothPayResponse = await _smoothPayService.GetSmoothPayAsync(_cancellationTokenSource.Token);
                IsLoading = false;
                if (!ViewEnteredBackground)
                {
                    _loadingAnimationService.Stop();
                }
                // If CloseSelf or DismissModalViews cancelled during the await, the response is
                // ignored: no texts, child view models or error alert. The animation has already
                // been stopped by this point, even for a cancelled load.
                if (_cancellationTokenSource.IsCancellationRequested) return;
                if (_smoothPayResponse != null)
                {
                    Title = _smoothPayResponse.Title;
                    SubmitTitle = _smoothPayResponse.ButtonName;
                    Header = _smoothPayResponse.SubTitle;

                    // New child view models are built on every successful load and replace the old
                    // ones; assigning them through the properties wires this view model as their
                    // callback.
                    var selectPaymentFrequencyViewModel = Mvx.IoCProvider.IoCConstruct<SelectPaymentFrequencyViewModel>();
                    selectPaymentFrequencyViewModel.SetData("1", _smoothPayResponse.PaymentFrequency);
                    SelectPaymentFrequencyViewModel = selectPaymentFrequencyViewModel;

                    var selectDateViewModel = Mvx.IoCProvider.IoCConstruct<SelectDateViewModel>();
                    // The calendar receives only the dates from the response.
                    selectDateViewModel.SetData("2", _smoothPayResponse.DateTextTitle, new CalendarModel { Dates = _smoothPayResponse.Dates });
                    SelectDateViewModel = selectDateViewModel;
                }
                else
                {
                    if (!await CheckAndHandleDownForMaintenance(false))
                    {
                        // Reached only when the maintenance check returns false. Acknowledging the
                        // alert dismisses the modal views when the screen is presented modally and
                        // otherwise closes it; both paths cancel the token first.
                        _alertService.DisplayAlertWithCompletionBlock(null, _localizableStringsService.GetStringForKey("GeneralAPIErrorMessage"), _localizableStringsService.GetStringForKey("Ok"), IsPresentedModally ? DismissModalViews : CloseSelf);
                    }
                }
            }
        }

        public override IMvxAsyncCommand CloseSelf
        {
            get
            {
                // Each read builds a new command that cancels any pending load before the base
                // close runs.
                return new MvxAsyncCommand(() =>
                {
                    CancelWebRequest();
                    return base.CloseSelf.ExecuteAsync();
                });
            }
        }

        public override IMvxAsyncCommand DismissModalViews
        {
            get
            {
                return new MvxAsyncCommand(() =>
                {
                    CancelWebRequest();
                    return base.DismissModalViews.ExecuteAsync();
                });
            }
        }

        private void CancelWebRequest()
        {
            // The null-conditional operator covers closing before any load has started.
            _cancellationTokenSource?.Cancel();
            IsLoading = false;
        }

        #endregion BaseViewModel

        #region ICalendarViewModelCallBack

        public void ToogleSubmitButton()
        {
            // Enabled only when the frequency step has a value and a date is selected; for
            // example, a chosen frequency with no date yields false.
            IsSubmitButtonEnabled = SelectPaymentFrequencyViewModel.StepViewModel.HasValue && SelectDateViewModel.SelectedDate.HasValue;
        }

        public void DidSelectFrequency(PaymentOption option)
        {
            IsSelectedFrequency = true;
            // Marks the date step as having a value once a frequency is chosen; the option
            // argument itself is not used here.
            SelectDateViewModel.StepViewModel.HasValue = true;
            ToogleSubmitButton();
        }

        public void DidSelectDate(DateTime dateTime)
        {
            // Only recomputes the button; the chosen date is read from
            // SelectDateViewModel.SelectedDate, not from the argument.
            ToogleSubmitButton();
        }

        #endregion ICalendarViewModelCallBack
    }
}
