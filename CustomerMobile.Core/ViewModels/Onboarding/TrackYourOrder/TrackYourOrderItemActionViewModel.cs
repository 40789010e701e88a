/*
 * Turns one action from an order-tracking step into a button. SetData copies the action's text,
 * type and endpoints into bindable properties and picks a primary or secondary style. Each time
 * ActionButtonCommand is read, it maps the Type string to a navigation target and passes the
 * stored endpoint, order id, location and entry point in that screen's parameter object. The entry
 * point sets both the modal style and the IsPresentedModally flag, so SetData must run before the
 * command is fetched for these values to apply.
 */
using System;
using CustomerMobile.Core.Models;
using CustomerMobile.Core.Models.Onboarding;
using CustomerMobile.Core.Models.WebResponses.Onboarding;
using CustomerMobile.Core.Navigation;
using CustomerMobile.Core.Services.Interfaces;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Newtonsoft.Json;

namespace CustomerMobile.Core.ViewModels.Onboarding.TrackYourOrder
{
    public class TrackYourOrderItemActionViewModel : MvxViewModel
    {
        ILocalizableStringsService _localizableStringsService;
        IOnboardingService _onboardingService;
        readonly IMvxNavigationService _navigationService;
        /// <summary>
        /// _entryPoint, _orderId and _location are written only by SetData and are read inside the
        /// command lambdas when those run.
        /// </summary>
        FlowEntryPoint _entryPoint;
        string _orderId;
        string _location;

        private string _title;

        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                _title = value;
                RaisePropertyChanged(() => Title);
            }
        }

        private string _type;

        public string Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
                RaisePropertyChanged(() => Type);
            }
        }

        private string _refreshMethodUrl;

        public string RefreshMethodUrl
        {
            get
            {
                return _refreshMethodUrl;
            }
            set
            {
                _refreshMethodUrl = value;
                RaisePropertyChanged(() => RefreshMethodUrl);
            }
        }

        private string _payloadMethodUrl;

        public string PayloadMethodUrl
        {
            get
            {
                return _payloadMethodUrl;
            }
            set
            {
                _payloadMethodUrl = value;
                RaisePropertyChanged(() => PayloadMethodUrl);
            }
        }

        private ButtonType _buttonType;

        public ButtonType ButtonType
        {
            get
            {
                return _buttonType;
            }
            set
            {
                _buttonType = value;
                RaisePropertyChanged(() => ButtonType);
            }
        }

        /// <summary>
        /// A fresh command is built on every read, so it reflects the Type and entry point current
        /// at that moment. A command bound earlier keeps its old behaviour after Type changes.
        /// </summary>
        public IMvxCommand ActionButtonCommand
        {
            get
            {
                // A TrackYourOrder entry point gives full-screen modal presentation and
                // isPresentedModally true; any other entry point gives a plain modal and false.
                var navigationType = _entryPoint == FlowEntryPoint.TrackYourOrder ?
                   NavigationType.ModalPresentationStyleFullScreen : NavigationType.Modal;
                var isPresentedModally = _entryPoint == FlowEntryPoint.TrackYourOrder;

                // This is the fallback for unmatched types. A null Type, or one that differs only
                // by case such as "scheduler", yields a command that does nothing, since ==
                // compares ordinally.
                IMvxCommand command = new MvxCommand(() =>
                {
                    // Do nothing
                });

                if (Type == "Scheduler")
                {
                    command = new MvxCommand(() =>
                    {
                        var parameter = new ChangeDateViewModelParameter()
                        {
                            EndPoint = PayloadMethodUrl,
                            EntryPoint = _entryPoint,
                        };
                        _navigationService.Navigate<ChangeDateViewModel, ChangeDateViewModelParameter>(parameter, MvxBundleCreator.GetNavigationBundle(navigationType));
                    });
                }
                else if (Type == "Confirmation")
                {
                    command = new MvxCommand(() =>
                    {
                        // Only the endpoint, entry point and modal flag are supplied. Title,
                        // description, message and footer are passed as null, and the screen type
                        // is fixed to RequestRequired.
                        var parameter = new OnboardingConfirmationViewModelParameter()
                        {
                            UrlEndPoint = PayloadMethodUrl,
                            Title = null,
                            Description = null,
                            ConfirmationMessage = null,
                            Footer = null,
                            EntryPoint = _entryPoint,
                            IsPresentedModally = isPresentedModally,
                            ScreenType = ConfirmationScreenType.RequestRequired
                        };

                        _navigationService.Navigate<OnboardingConfirmationViewModel, OnboardingConfirmationViewModelParameter>(parameter, MvxBundleCreator.GetNavigationBundle(navigationType));
                    });
                }
                else if (Type == "MoreInfo")
                {
                    command = new MvxCommand(() =>
                    {
                        // This branch ignores PayloadMethodUrl and uses the location and order id
                        // instead. It navigates with the default bundle rather than
                        // navigationType.
                        var parameter = new TrackAddressServicesViewModelParameter()
                        {
                            Address = _location,
                            OrderId = _orderId
                        };
                        _navigationService.Navigate<TrackAddressServicesViewModel, TrackAddressServicesViewModelParameter>(parameter, MvxBundleCreator.GetNavigationBundle());
                    });
                }
                else if (Type == "MeterRead")
                {
                    command = new MvxCommand(() =>
                    {
                        // Meter reads get the endpoint, entry point and order id, and use the same
                        // presentation style as Scheduler and Confirmation.
                        var parameter = new MeterReadsViewModelParameter()
                        {
                            EndPoint = PayloadMethodUrl,
                            EntryPoint = _entryPoint,
                            OrderId = _orderId,
                        };
                        _navigationService.Navigate<MeterReadsViewModel, MeterReadsViewModelParameter>(parameter, MvxBundleCreator.GetNavigationBundle(navigationType));
                    });
                }

                return command;
            }
        }

        public void SetData(string location, string orderId, OnboardingAction action,
            FlowEntryPoint entryPoint, bool isFirstButton)
        {
            // The context fields are stored even when action is null. In that case Title, the
            // endpoints, Type and ButtonType keep whatever they held before.
            _orderId = orderId;
            _entryPoint = entryPoint;
            _location = location;
            if (action != null)
            {
                Title = action.Text;
                RefreshMethodUrl = action.RefreshMethodUrl;
                PayloadMethodUrl = action.PayloadMethodUrl;
                Type = action.Type;
                // Only the caller's first button is Primary: for three actions the flags give
                // Primary, Secondary, Secondary.
                ButtonType = isFirstButton ? ButtonType.Primary : ButtonType.Secondary;
            }
        }

        public TrackYourOrderItemActionViewModel(ILocalizableStringsService localizableStringService, IOnboardingService onboardingService, IMvxNavigationService navigationService)
        {
            _localizableStringsService = localizableStringService;
            _onboardingService = onboardingService;
            // Only the navigation service is required here; the other two may be null without an
            // exception.
            _navigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));
        }
    }
}
