/*
 * Presents one tracked order item as a card. SetData copies the item's icon, service type, step
 * text, header titles and actions into bindable properties, and works out whether the step needs
 * the customer to act. Each tracking action becomes a child TrackYourOrderItemActionViewModel
 * built through the MvvmCross IoC container. The order id saved by SetData is later used by
 * HeaderTappedCommand to open this address's services view as a modal. OpenInternalBrowser chooses
 * between an in-app authenticated web view and the external browser for a URL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using CustomerMobile.Core.Models;
using CustomerMobile.Core.Models.WebResponses.Dashboard.Tracking;
using CustomerMobile.Core.Navigation;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels.General;
using CustomerMobile.Core.ViewModels.Onboarding;
using CustomerMobile.Core.ViewModels.Onboarding.TrackYourOrder;

namespace CustomerMobile.Core.ViewModels.Dashboard.Onboarding
{
    public class TrackYourOrderCardViewModel : MvxViewModel
    {
        private readonly ILocalizableStringsService _localizableStringsService;
        private readonly IExternalBrowserService _externalBrowserService;
        private readonly IMvxNavigationService _navigationService;

        /// <summary>
        /// Order and step ids are kept from the last SetData call; the order id is passed to header
        /// navigation and to each action item.
        /// </summary>
        private string _orderId;
        private string _stepId;

        private string _serviceType;
        public string ServiceType
        {
            get => _serviceType;
            set { _serviceType = value; RaisePropertyChanged(() => ServiceType); }
        }

        private string _address;
        public string Address
        {
            get => _address;
            set { _address = value; RaisePropertyChanged(() => Address); }
        }

        private string _bodyText;
        public string BodyText
        {
            get => _bodyText;
            set { _bodyText = value; RaisePropertyChanged(() => BodyText); }
        }

        private string _confirmButtonTitle;
        public string ConfirmButtonTitle
        {
            get => _confirmButtonTitle;
            set { _confirmButtonTitle = value; RaisePropertyChanged(() => ConfirmButtonTitle); }
        }

        private string _actionRequiredText;
        public string ActionRequiredText
        {
            get => _actionRequiredText;
            set { _actionRequiredText = value; RaisePropertyChanged(() => ActionRequiredText); }
        }

        /// <summary>
        /// CardTitle starts as the item's text, and TrackYourOrderAddressCardViewModel may
        /// overwrite it with ServiceType when several cards share a service type.
        /// </summary>
        private string _cardTitle;
        public string CardTitle
        {
            get => _cardTitle;
            set { _cardTitle = value; RaisePropertyChanged(() => CardTitle); }
        }

        private string _cardSubTitle;
        public string CardSubTitle
        {
            get => _cardSubTitle;
            set { _cardSubTitle = value; RaisePropertyChanged(() => CardSubTitle); }
        }

        private bool _isActionRequired;
        public bool IsActionRequired
        {
            get => _isActionRequired;
            set { _isActionRequired = value; RaisePropertyChanged(() => IsActionRequired); }
        }

        private string _productIcon;
        public string ProductIcon
        {
            get => _productIcon;
            set { _productIcon = value; RaisePropertyChanged(() => ProductIcon); }
        }

        private TrackYourOrderItemActionViewModel[] _actions;
        public TrackYourOrderItemActionViewModel[] Actions
        {
            get => _actions;
            set { _actions = value; RaisePropertyChanged(() => Actions); }
        }

        /// <summary>
        /// Each read of this property builds a new command. When run, it opens the services view as
        /// a modal for this card's address and order id, both as set by SetData.
        /// </summary>
        public IMvxCommand HeaderTappedCommand
        {
            get => new MvxCommand(() =>
            {
                var parameter = new TrackAddressServicesViewModelParameter { Address = Address, OrderId = _orderId };
                _navigationService.Navigate<TrackAddressServicesViewModel, TrackAddressServicesViewModelParameter>(parameter, MvxBundleCreator.GetNavigationBundle(NavigationType.Modal));
                return;
            });
        }

        public void OpenInternalBrowser(string url)
        {
            if (url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                var parameter = new AuthenticatedWebViewModelParameter { UrlString = url, Title = _localizableStringsService.GetStringForKey("TrackYourOrderTitle"), WebViewType = WebViewType.Website };
                _navigationService.Navigate<AuthenticatedWebViewModel, AuthenticatedWebViewModelParameter>(parameter, MvxBundleCreator.GetNavigationBundle(NavigationType.Modal));
                return;
            }

            _externalBrowserService.OpenUrl(url);
        }

        public TrackYourOrderCardViewModel(ILocalizableStringsService localizableStringsService,
                                           IExternalBrowserService externalBrowserService,
                                           IMvxNavigationService navigationService)
        {
            _localizableStringsService = localizableStringsService;
            _externalBrowserService = externalBrowserService;
            // The navigation service is needed by the header command and the internal browser, so
            // a null one fails at construction instead of on the first tap.
            _navigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));

            // Cards start without the action-required flag, and SetData only ever turns it on.
            IsActionRequired = false;
        }

        /// <summary>
        /// Fills the card from one tracking item. A null item leaves every property as it was. Each
        /// nested part (step, content, header, sub-texts) is read only when present, so a missing
        /// part just leaves its properties unset.
        /// </summary>
        public void SetData(string location, TrackingItem trackingItem)
        {
            if (trackingItem != null)
            {
                _orderId = trackingItem.OrderId;

                Address = location;
                ProductIcon = trackingItem.Icon;
                ServiceType = trackingItem.ServiceType;

                if (trackingItem.Step != null)
                {
                    _stepId = trackingItem.Step.StepId;

                    if (trackingItem.Step.Content != null)
                    {
                        BodyText = trackingItem.Step.Content.TrackingDescription;

                        // Actions is replaced only when the list has at least one entry; an empty
                        // or missing list leaves any earlier array in place.
                        var actionList = trackingItem.Step.Content.TrackingActions;
                        if (actionList != null && actionList.Length > 0)
                        {
                            var actionItemList = new List<TrackYourOrderItemActionViewModel>();

                            // Only the first action gets true for its isFirstButton argument, so
                            // three actions receive true, false, false.
                            bool isFirstButton = true;
                            foreach (var action in actionList)
                            {
                                TrackYourOrderItemActionViewModel item = Mvx.IoCProvider.IoCConstruct<TrackYourOrderItemActionViewModel>();
                                item.SetData(location, _orderId, action, FlowEntryPoint.Dashboard, isFirstButton);

                                actionItemList.Add(item);

                                isFirstButton = false;
                            }

                            Actions = actionItemList.ToArray();
                        }
                    }

                    if (trackingItem.Step.Header != null)
                    {
                        // Title and subtitle are set only when a header exists, and the title
                        // comes from the item's own text rather than from the header.
                        CardTitle = trackingItem.Text;
                        CardSubTitle = trackingItem.Step.Header.SubTitle;

                        if (trackingItem.Step.Header.SubTexts != null)
                        {
                            // The first sub-text of type "Action" marks the card as needing action
                            // and supplies its label; this is the same test the parent cards use
                            // to pick the active item.
                            var retrievedText = trackingItem.Step.Header.SubTexts.FirstOrDefault(x => x.Type.Equals("Action"));

                            if (retrievedText != null)
                            {
                                IsActionRequired = true;
                                ActionRequiredText = retrievedText.Text;
                            }
                        }
                    }
                }
            }
        }
    }
}
