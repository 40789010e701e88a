/*
 * Drives a confirmation screen in the onboarding flow. Prepare stores the navigation parameter,
 * and it must run before InitializeOnAppearing, which reads the stored screen type and endpoint.
 * For RequestRequired screens, the content is fetched from the stored endpoint. For View screens,
 * it comes from the parameter. Either way, Items is then rebuilt from the onboarding service's
 * ConfirmationItems. The submit command posts to the "Confirmation" action's payload URL and then
 * shows a success screen, the server's message, or a generic error. Every error alert closes the
 * screen when dismissed, choosing DismissModalViews or CloseSelf from IsPresentedModally.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using CustomerMobile.Core.Models;
using CustomerMobile.Core.Models.Onboarding;
using CustomerMobile.Core.Models.WebResponses.Onboarding;
using CustomerMobile.Core.Navigation;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels.Base;
using CustomerMobile.Core.ViewModels.General;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;

namespace CustomerMobile.Core.ViewModels.Onboarding
{
    public class OnboardingConfirmationViewModel : BaseModalViewModel, IMvxViewModel<OnboardingConfirmationViewModelParameter>
    {
        private readonly ILocalizableStringsService _localizableStringsService;
        private readonly IOnboardingService _onboardingService;
        private readonly IPhoneService _phoneService;
        /// <summary>
        /// The flow that opened this screen. It is passed on to the success screen, and
        /// DismissModalViews reads it to decide where to return.
        /// </summary>
        private FlowEntryPoint _entryPoint;
        /// <summary>
        /// Only LoadData uses this, and only for RequestRequired screens.
        /// </summary>
        private string _endPoint;
        /// <summary>
        /// Set in Prepare. InitializeOnAppearing reads it to choose between fetching content and
        /// using the text it was given.
        /// </summary>
        private ConfirmationScreenType _screenType;
        private ILoadingAnimationService _loadingAnimationService;
        private IAlertService _alertService;
        private IProductService _productService;
        private IExternalBrowserService _externalBrowserService;
        private readonly IMvxNavigationService _navigationService;
        private string _htmlDescription;
        private string _confirmationMessage;
        private bool _isConfirmationRequired;
        /// <summary>
        /// Gates submission: while this is false, SubmitButtonTappedCommand does nothing and shows
        /// no alert.
        /// </summary>
        private bool _isConfirmationBoxTicked;
        private string _htmlFooter;
        private string _submitButtonTitle;
        private OnboardingConfirmationItemViewModel[] _items;
        private bool _isPresentedModally;

        public string HtmlDescription
        {
            get => _htmlDescription;
            set
            {
                _htmlDescription = value;
                RaisePropertyChanged(() => HtmlDescription);
            }
        }

        public string ConfirmationMessage
        {
            get => _confirmationMessage;
            set
            {
                _confirmationMessage = value;
                RaisePropertyChanged(() => ConfirmationMessage);
            }
        }

        public bool IsConfirmationRequired
        {
            get => _isConfirmationRequired;
            set
            {
                _isConfirmationRequired = value;
                RaisePropertyChanged(() => IsConfirmationRequired);
            }
        }

        public bool IsConfirmationBoxTicked
        {
            get => _isConfirmationBoxTicked;
            set
            {
                _isConfirmationBoxTicked = value;
                RaisePropertyChanged(() => IsConfirmationBoxTicked);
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

        public string SubmitButtonTitle
        {
            get => _submitButtonTitle;
            set
            {
                _submitButtonTitle = value;
                RaisePropertyChanged(() => SubmitButtonTitle);
            }
        }

        public OnboardingConfirmationItemViewModel[] Items
        {
            get => _items;
            set
            {
                _items = value;
                RaisePropertyChanged(() => Items);
            }
        }


        public bool IsPresentedModally
        {
            get => _isPresentedModally;
            set
            {
                _isPresentedModally = value;
                RaisePropertyChanged(() => IsPresentedModally);
            }
        }

        /// <summary>
        /// Each read of this property builds a new command. success starts false and is set true
        /// only when a usable response arrives, so any other outcome ends in the generic error
        /// alert.
        /// </summary>
        public IMvxCommand SubmitButtonTappedCommand
        {
            get
            {
                return new MvxCommand(async () =>
                {
                    if (IsConfirmationBoxTicked)
                    {
                        var success = false;
                        if (_onboardingService.CheckConnection())
                        {
                            // The loading animation is started and stopped only while the view is
                            // in the foreground, and the same check guards both calls.
                            if (!ViewEnteredBackground)
                            {
                                _loadingAnimationService.Start(_localizableStringsService.GetStringForKey("GenericLoadingTitle"));
                            }

                            // First throws if ConfirmationActions has no entry whose Type equals
                            // "Confirmation". The comparison is ordinal and case-sensitive.
                            var confirmationWebResponse = await _onboardingService.SubmitConfirmationAsync(_onboardingService.ConfirmationActions.First(x => x.Type.Equals("Confirmation")).PayloadMethodUrl);

                            if (!ViewEnteredBackground)
                            {
                                _loadingAnimationService.Stop();
                            }

                            // A null response leaves success false, which leads to the generic
                            // error alert below.
                            if (confirmationWebResponse != null)
                            {
                                success = true;
                                // There are three outcomes. Confirmed true with a non-blank
                                // message pushes the success screen. Confirmed false or missing
                                // with a message shows that message, then closes. No message at
                                // all resets success, which leads to the generic error.
                                if (confirmationWebResponse.Confirmed.HasValue && confirmationWebResponse.Confirmed.Value && !string.IsNullOrWhiteSpace(confirmationWebResponse.Message))
                                {
                                    // The success screen's Type follows how this screen was shown,
                                    // so it can close the flow the same way.
                                    await _navigationService.Navigate<SuccessMessageViewModel, SuccessMessage>(new SuccessMessage
                                    {
                                        Message = confirmationWebResponse.Message,
                                        Type = IsPresentedModally ? SuccessMessageType.Modal : SuccessMessageType.Push,
                                        EntryPoint = _entryPoint
                                    }, MvxBundleCreator.GetNavigationBundle(NavigationType.Push, true));
                                }
                                else if (!string.IsNullOrWhiteSpace(confirmationWebResponse.Message))
                                {
                                    // The alert's completion command closes this screen once the
                                    // user taps OK.
                                    _alertService.DisplayAlertWithCompletionBlock(null, confirmationWebResponse.Message,
                                                                                  _localizableStringsService.GetStringForKey("AlertOkText"),
                                                                                  IsPresentedModally ? DismissModalViews : CloseSelf);
                                }
                                else
                                {
                                    success = false;
                                }
                            }
                        }
                        else
                        {
                            // When offline, the maintenance check's result becomes success. A
                            // false result produces the generic error alert below.
                            success = await CheckAndHandleDownForMaintenance(false);
                        }

                        // Reached on a null response, a response without a message, or an offline
                        // state that the maintenance check did not handle.
                        if (!success)
                        {
                            var errorMsg = _localizableStringsService.GetStringForKey("GeneralAPIErrorMessage");
                            _alertService.DisplayAlertWithCompletionBlock(null, errorMsg,
                                                                          _localizableStringsService.GetStringForKey("AlertOkText"),
                                                                          IsPresentedModally ? DismissModalViews : CloseSelf);
                        }
                    }
                });
            }
        }


        /// <summary>
        /// Only View screens take their text from the parameter. Other screen types leave these
        /// properties empty until LoadData fills them. View screens also flag the dashboard to
        /// refresh on appear and never require the confirmation box.
        /// </summary>
        public void Prepare(OnboardingConfirmationViewModelParameter parameter)
        {
            _entryPoint = parameter.EntryPoint;
            _endPoint = parameter.UrlEndPoint;
            _screenType = parameter.ScreenType;
            IsPresentedModally = parameter.IsPresentedModally;
            if (parameter.ScreenType == ConfirmationScreenType.View)
            {
                _productService.RefreshDashboardOnAppear = true;
                Title = parameter.Title;
                HtmlDescription = parameter.Description;
                IsConfirmationRequired = false;
                HtmlFooter = parameter.Footer;
                ConfirmationMessage = parameter.ConfirmationMessage;
            }
        }

        /// <summary>
        /// RequestRequired fetches content, which also loads items. View loads items only. Any
        /// other screen type loads nothing.
        /// </summary>
        public override async Task InitializeOnAppearing()
        {
            await base.InitializeOnAppearing();
            if (_screenType == ConfirmationScreenType.RequestRequired)
            {
                await LoadData(_endPoint);
            }
            else if (_screenType == ConfirmationScreenType.View)
            {
                LoadConfirmationItems();
            }
        }

        /// <summary>
        /// Only navigationService is null-checked. A missing service of any other kind surfaces
        /// later as a null dereference.
        /// </summary>
        public OnboardingConfirmationViewModel(ILocalizableStringsService localizableStringsService, IOnboardingService onboardingService, IPhoneService phoneService,
                                         ILoadingAnimationService loadingAnimationService, IAlertService alertService, IProductService productService,
                                         IExternalBrowserService externalBrowserService, IMvxNavigationService navigationService)
        {
            _onboardingService = onboardingService;
            _localizableStringsService = localizableStringsService;
            _phoneService = phoneService;
            _loadingAnimationService = loadingAnimationService;
            _alertService = alertService;
            _productService = productService;
            _externalBrowserService = externalBrowserService;
            _navigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));
            SubmitButtonTitle = localizableStringsService.GetStringForKey("SubmitButtonTitle");
        }

        /// <summary>
        /// Fetches the screen content from urlEndPoint and copies it into the bound properties. On
        /// a null response, or when offline and the maintenance check returns false, it shows the
        /// generic error alert, which closes the screen.
        /// </summary>
        private async Task LoadData(string urlEndPoint)
        {
            if (_onboardingService.CheckConnection())
            {
                if (!ViewEnteredBackground)
                {
                    _loadingAnimationService.Start(_localizableStringsService.GetStringForKey("GenericLoadingTitle"));
                }

                var confirmationDetailsWebResponse = await _onboardingService.GetConfirmationDetailsAsync(urlEndPoint);

                if (!ViewEnteredBackground)
                {
                    _loadingAnimationService.Stop();
                }

                if (confirmationDetailsWebResponse != null)
                {
                    Title = confirmationDetailsWebResponse.Title;
                    HtmlDescription = confirmationDetailsWebResponse.Content;
                    // A missing IsConfirmationRequired value counts as false.
                    IsConfirmationRequired = confirmationDetailsWebResponse.IsConfirmationRequired.HasValue && confirmationDetailsWebResponse.IsConfirmationRequired.Value;
                    HtmlFooter = confirmationDetailsWebResponse.Footer;
                    ConfirmationMessage = confirmationDetailsWebResponse.ConfirmationMessage;
                    // Items are loaded only after a successful fetch. A failed fetch leaves Items
                    // unset.
                    LoadConfirmationItems();
                }
                else
                {
                    var errorMsg = _localizableStringsService.GetStringForKey("GeneralAPIErrorMessage");
                    _alertService.DisplayAlertWithCompletionBlock(null, errorMsg,
                        _localizableStringsService.GetStringForKey("AlertOkText"),
                        IsPresentedModally ? DismissModalViews : CloseSelf);
                }
            }
            else if (!await CheckAndHandleDownForMaintenance(false))
            {
                // Offline and not handled as maintenance, so the user sees the generic error
                // alert.
                var errorMsg = _localizableStringsService.GetStringForKey("GeneralAPIErrorMessage");
                _alertService.DisplayAlertWithCompletionBlock(null, errorMsg,
                    _localizableStringsService.GetStringForKey("AlertOkText"),
                    IsPresentedModally ? DismissModalViews : CloseSelf);
            }
        }

        /// <summary>
        /// Replaces Items with a fresh array, copying Title and Value from each of the service's
        /// ConfirmationItems in order. An empty source gives an empty array, not null.
        /// </summary>
        private void LoadConfirmationItems()
        {
            List<OnboardingConfirmationItemViewModel> viewModels = new List<OnboardingConfirmationItemViewModel>();

            foreach (ConfirmationItem item in _onboardingService.ConfirmationItems)
            {
                viewModels.Add(new OnboardingConfirmationItemViewModel
                {
                    Title = item.Title,
                    Value = item.Value
                });
            }

            Items = viewModels.ToArray();
        }

        public void PerformAction(string link)
        {
            if (link.StartsWith("https://"))
            {
                var param = new AuthenticatedWebViewModelParameter
                {
                    UrlString = link,
                    Title = _localizableStringsService.GetStringForKey("TrackYourOrderTitle"),
                    WebViewType = WebViewType.Website,
                    RefreshOnExit = false
                };
                // The navigation is not awaited, so this method returns before the web view
                // appears.
                _navigationService.Navigate<AuthenticatedWebViewModel, AuthenticatedWebViewModelParameter>(param);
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

        /// <summary>
        /// When the flow started from TrackYourOrder, dismissal pops back to
        /// TrackAddressServicesViewModel. Other entry points use the base modal dismissal.
        /// </summary>
        public override IMvxAsyncCommand DismissModalViews
        {
            get
            {
                return new MvxAsyncCommand(() =>
                {
                    if (_entryPoint == FlowEntryPoint.TrackYourOrder)
                    {
                        return _navigationService.PopToViewModel<TrackAddressServicesViewModel>();
                    }
                    return base.DismissModalViews.ExecuteAsync();
                });
            }
        }
    }

    /// <summary>
    /// Carries the navigation input for OnboardingConfirmationViewModel. Title, Description,
    /// ConfirmationMessage and Footer are read only for View screens, and UrlEndPoint only for
    /// RequestRequired ones.
    /// </summary>
    public class OnboardingConfirmationViewModelParameter
    {
        public string UrlEndPoint { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string ConfirmationMessage { get; set; }
        public string Footer { get; set; }
        public bool IsPresentedModally { get; set; }
        public FlowEntryPoint EntryPoint { get; set; }
        public ConfirmationScreenType ScreenType { get; set; }
    }
}
