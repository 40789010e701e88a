/*
 * Drives a screen where the user uploads one photo per meter and then submits them. Prepare stores
 * the order id, the endpoint and whether the screen is modal. InitializeOnAppearing fetches the
 * meter reads, fills the headings and builds one MeterReadItemViewModel per MeterByPhotos entry,
 * with this view model as each item's callback. Each image change on an item calls DidUploadImage,
 * which enables submit only when every item holds an image. SubmitCommand posts a map of serial
 * numbers to file names and switches to the Completed screen. The close commands cancel a pending
 * fetch through the shared CancellationTokenSource, so a late response is ignored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CustomerMobile.Core.Models;
using CustomerMobile.Core.Models.Onboarding;
using CustomerMobile.Core.Models.WebResponses.Onboarding;
using CustomerMobile.Core.Navigation;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels.Base;
using CustomerMobile.Core.ViewModels.General;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;

namespace CustomerMobile.Core.ViewModels.Onboarding
{
    public class MeterReadsViewModel : BaseModalViewModel, MeterReadItemViewModelCallBack, IMvxViewModel<MeterReadsViewModelParameter>
    {
        string _orderId;
        readonly ILocalizableStringsService _localizableStringsService;
        readonly IAlertService _alertService;
        readonly IOnboardingService _onboardingService;
        MeterReadsWebResponse _meterReadsWebResponse;
        /// <summary>
        /// Replaced at the start of each fetch. CancelWebRequest cancels the current source, and
        /// the fetch checks it after its await to decide whether to apply the result.
        /// </summary>
        CancellationTokenSource _cancellationTokenSource;
        string _endPoint;
        readonly ILoadingAnimationService _loadingAnimationService;
        readonly IPhoneService _phoneService;
        readonly IExternalBrowserService _externalBrowserService;
        readonly IMvxNavigationService _navigationService;

        string _subTitle;

        public string SubTitle
        {
            get => _subTitle;
            set
            {
                _subTitle = value;
                RaisePropertyChanged(() => SubTitle);
            }
        }

        string _address;
        public string Address
        {
            get => _address;
            set
            {
                _address = value;
                RaisePropertyChanged(() => Address);
            }
        }

        MeterReadScreenType _meterReadScreenType;
        public MeterReadScreenType MeterReadScreenType
        {
            get => _meterReadScreenType;
            set
            {
                _meterReadScreenType = value;
                RaisePropertyChanged(() => MeterReadScreenType);
            }
        }

        string _submitButtonText;
        public string SubmitButtonText
        {
            get => _submitButtonText;
            set
            {
                _submitButtonText = value;
                RaisePropertyChanged(() => SubmitButtonText);
            }
        }

        string _submitButtonUrl;
        public string SubmitButtonUrl
        {
            get => _submitButtonUrl;
            set
            {
                _submitButtonUrl = value;
                RaisePropertyChanged(() => SubmitButtonUrl);
            }
        }

        MeterReadItemViewModel[] _meterReadItems;
        public MeterReadItemViewModel[] MeterReadItems
        {
            get => _meterReadItems;
            set
            {
                _meterReadItems = value;
                RaisePropertyChanged(() => MeterReadItems);
            }
        }

        string _confirmationTitleText;
        public string ConfirmationTitleText
        {
            get => _confirmationTitleText;
            set
            {
                _confirmationTitleText = value;
                RaisePropertyChanged(() => ConfirmationTitleText);
            }
        }

        string _confirmationText;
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
        /// A new command is built on each read. With a connection, it shows the loading animation
        /// only if the view is in the foreground, submits, and then shows Completed or a generic
        /// alert. Without a connection, the generic alert appears only when
        /// CheckAndHandleDownForMaintenance returns false.
        /// </summary>
        public IMvxCommand SubmitCommand
        {
            get
            {
                return new MvxCommand(async () =>
                {
                    if (_onboardingService.CheckConnection())
                    {
                        if (!ViewEnteredBackground)
                        {
                            _loadingAnimationService.Start(_localizableStringsService.GetStringForKey("GenericLoadingTitle"));
                        }

                        // The submission goes to the URL that came with the fetched response, with
                        // the order id from Prepare and one entry per card.
                        bool success = await _onboardingService.SubmitMeterReadAsync(SubmitButtonUrl, _orderId, GetMeterSerialNumberAndFileNames());

                        if (!ViewEnteredBackground)
                        {
                            _loadingAnimationService.Stop();
                        }

                        if (success)
                        {
                            ChangeScreenType(MeterReadScreenType.Completed);
                        }
                        else
                        {
                            _alertService.DisplayAlertWithCompletionBlock(null, _localizableStringsService.GetStringForKey("GeneralAPIErrorMessage"), _localizableStringsService.GetStringForKey("AlertOkText"), new MvxCommand(() =>
                            {

                            }));
                        }

                    }
                    else if (!await CheckAndHandleDownForMaintenance())
                    {
                        _alertService.DisplayAlertWithCompletionBlock(null, _localizableStringsService.GetStringForKey("GeneralAPIErrorMessage"), _localizableStringsService.GetStringForKey("AlertOkText"), new MvxCommand(() =>
                        {

                        }));
                    }
                });
            }
        }

        /// <summary>
        /// Only the TrackYourOrder entry point counts as non-modal; every other entry point sets
        /// IsPresentedModally. That flag later chooses whether error alerts dismiss the modal views
        /// or close just this screen.
        /// </summary>
        public void Prepare(MeterReadsViewModelParameter parameter)
        {
            _orderId = parameter.OrderId;
            _endPoint = parameter.EndPoint;
            IsPresentedModally = parameter.EntryPoint != FlowEntryPoint.TrackYourOrder;
        }

        /// <summary>
        /// Needs Prepare to have run first, because the fetch uses the endpoint Prepare stored.
        /// </summary>
        public override async Task InitializeOnAppearing()
        {
            await base.InitializeOnAppearing();
            await GetMeterReadsAsync(_endPoint);
        }

        public MeterReadsViewModel(ILocalizableStringsService localizableStringsService,
                                        IOnboardingService onboardingService,
                                        IAlertService alertService,
                                        ILoadingAnimationService loadingAnimationService,
                                        IPhoneService phoneService,
                                        IExternalBrowserService externalBrowserService,
                                        IMvxNavigationService navigationService)
        {
            _localizableStringsService = localizableStringsService;
            _alertService = alertService;
            _onboardingService = onboardingService;
            _loadingAnimationService = loadingAnimationService;
            _phoneService = phoneService;
            _externalBrowserService = externalBrowserService;
            _navigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));

            // Starts as an empty array so that the submit check and the dictionary builder can
            // iterate safely before any data arrives.
            _meterReadItems = new MeterReadItemViewModel[] { };

            LoadingMessage = localizableStringsService.GetStringForKey("ChangeDateLoadingMessage");
            // The screen opens in a loading state with submit disabled, until the fetch builds the
            // cards.
            IsSubmitButtonEnabled = false;
            IsLoading = true;
            ChangeScreenType(MeterReadScreenType.Initial);
        }

        /// <summary>
        /// Without a connection, this returns without doing anything, so IsLoading keeps the true
        /// value set by the constructor. Otherwise, a response with an error message, or a null
        /// response not handled as maintenance, raises an alert whose OK closes the screen.
        /// </summary>
        public async Task GetMeterReadsAsync(string endPoint)
        {
            if (_onboardingService.CheckConnection())
            {
                IsLoading = true;
                _cancellationTokenSource = new CancellationTokenSource();
                _loadingAnimationService.Start(_localizableStringsService.GetStringForKey("GenericLoadingTitle"));
                _meterReadsWebResponse = await _onboardingService.GetMeterReadsAsync(endPoint, _cancellationTokenSource.Token);
                _loadingAnimationService.Stop();
                IsLoading = false;

                // A close during the await cancels the source, so a response that arrives
                // afterwards is dropped, with no alert and no data.
                if (!_cancellationTokenSource.IsCancellationRequested)
                {
                    if (_meterReadsWebResponse != null)
                    {
                        // A non-blank server error message takes priority: it is shown as is and
                        // no fields are filled.
                        if (!string.IsNullOrWhiteSpace(_meterReadsWebResponse.ErrorMessage))
                        {
                            _alertService.DisplayAlertWithCompletionBlock(null, _meterReadsWebResponse.ErrorMessage, _localizableStringsService.GetStringForKey("Ok"), IsPresentedModally ? DismissModalViews : CloseSelf);
                        }
                        else
                        {
                            Title = _meterReadsWebResponse.Title;
                            SubTitle = _meterReadsWebResponse.SubTitle;
                            Address = _meterReadsWebResponse.Address;
                            SubmitButtonUrl = _meterReadsWebResponse.ButtonUrl;
                            SubmitButtonText = _meterReadsWebResponse.ButtonText;

                            List<MeterReadItemViewModel> meterReadItems = new List<MeterReadItemViewModel>();
                            ConfirmationTitleText = _meterReadsWebResponse.ConfirmationTitle;
                            ConfirmationText = _meterReadsWebResponse.ConfirmationText;

                            if (_meterReadsWebResponse.MeterByPhotos != null && _meterReadsWebResponse.MeterByPhotos.Length > 0)
                            {
                                foreach (var item in _meterReadsWebResponse.MeterByPhotos)
                                {
                                    // Each card is built through the IoC container so its services
                                    // are injected. It is filled and given this view model as its
                                    // callback before being added.
                                    var meterReadItem = Mvx.IoCProvider.IoCConstruct<MeterReadItemViewModel>();
                                    meterReadItem.SetData(item);
                                    meterReadItem.CallBack = this;
                                    meterReadItems.Add(meterReadItem);
                                }
                            }
                            // The old card array is replaced as a whole, so bindings see one
                            // change.
                            MeterReadItems = meterReadItems.ToArray();

                            // New cards have no image, so submit stays disabled when there is at
                            // least one card. With zero cards, the loop finds nothing missing and
                            // submit is enabled.
                            ToogleSubmitButton();
                        }
                    }
                    else if (!await CheckAndHandleDownForMaintenance())
                    {
                        _alertService.DisplayAlertWithCompletionBlock(null, _localizableStringsService.GetStringForKey("GeneralAPIErrorMessage"), _localizableStringsService.GetStringForKey("Ok"), IsPresentedModally ? DismissModalViews : CloseSelf);
                    }
                }
            }
        }

        /// <summary>
        /// Cancels a pending fetch before running the base close, so the fetch code does not act on
        /// a closed screen.
        /// </summary>
        public override IMvxAsyncCommand CloseSelf => new MvxAsyncCommand(() =>
        {
            CancelWebRequest();
            return base.CloseSelf.ExecuteAsync();
        });

        /// <summary>
        /// Same cancellation as CloseSelf, applied before the base dismissal of the modal views.
        /// </summary>
        public override IMvxAsyncCommand DismissModalViews => new MvxAsyncCommand(() =>
        {
            CancelWebRequest();
            return base.DismissModalViews.ExecuteAsync();
        });

        void CancelWebRequest()
        {
            // The source is null until the first fetch starts, so the null-conditional call makes
            // closing before any fetch a no-op.
            _cancellationTokenSource?.Cancel();
            IsLoading = false;
        }

        public Task PerformHtmlAction(string link)
        {
            if (link.StartsWith("https://"))
            {
                var parameter = new AuthenticatedWebViewModelParameter
                {
                    UrlString = link,
                    Title = Title,
                    WebViewType = WebViewType.Website,
                    RefreshOnExit = false,
                };
                return _navigationService.Navigate<AuthenticatedWebViewModel, AuthenticatedWebViewModelParameter>(parameter, MvxBundleCreator.GetNavigationBundle(NavigationType.Modal, addToBackStack: true));
            }
            else if (link.StartsWith("tel:"))
            {
                _phoneService.Call(link);
                return Task.CompletedTask;
            }

            _externalBrowserService.OpenUrl(link);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Runs whenever a card's stored image changes, on success and on reset.
        /// </summary>
        public void DidUploadImage()
        {
            ToogleSubmitButton();
        }

        /// <summary>
        /// Stops at the first card without an image. For example, with three cards where the second
        /// has none, submit becomes false at the second card and the third is not checked.
        /// </summary>
        void ToogleSubmitButton()
        {
            foreach (var item in MeterReadItems)
            {
                if (item.UploadedImage == null)
                {
                    IsSubmitButtonEnabled = false;
                    return;
                }
            }

            IsSubmitButtonEnabled = true;
        }

        /// <summary>
        /// Dictionary.Add rejects duplicate and null keys. Each card's serial number must therefore
        /// be unique and non-null, or building the submission throws.
        /// </summary>
        Dictionary<string, string> GetMeterSerialNumberAndFileNames()
        {
            var dict = new Dictionary<string, string>();

            foreach (var item in MeterReadItems)
            {
                dict.Add(item.MeterSerialNo, item.FileName);
            }

            return dict;
        }

        /// <summary>
        /// Reaching Completed replaces Title with the confirmation title from the response; other
        /// states leave Title alone.
        /// </summary>
        void ChangeScreenType(MeterReadScreenType screenType)
        {
            MeterReadScreenType = screenType;

            if (MeterReadScreenType == MeterReadScreenType.Completed)
            {
                Title = ConfirmationTitleText;
            }
        }
    }

    /// <summary>
    /// Supplies the values Prepare reads: the fetch endpoint, the entry point that decides modal
    /// presentation, and the order id sent on submit.
    /// </summary>
    public class MeterReadsViewModelParameter
    {
        public string EndPoint { get; set; }

        public FlowEntryPoint EntryPoint { get; set; }

        public string OrderId { get; set; }
    }
}
