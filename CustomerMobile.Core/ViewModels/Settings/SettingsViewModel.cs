/*
 * Builds the settings screen as an array of form sections from server data and keeps it in step
 * with the server. ViewAppearing fetches settings through RefreshNotificationSettingsFromAPI,
 * which stores the payment settings and the Reminder and Outages notification entries.
 * ReloadSections then rebuilds Sections from those fields. Switch rows post both notification
 * entries back through PostReminderPreference, which applies the change first, then adopts the
 * server's reply or rolls the switch back, and rebuilds again. Messenger subscriptions made in the
 * constructor trigger quiet refreshes, and CloseSelf removes them before closing. Payment rows
 * lead to card, bank, direct debit and smooth pay screens, gated by flags in the payment settings.
 */
namespace CustomerMobile.Core.ViewModels.Settings
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using MvvmCross;
    using MvvmCross.Commands;
    using MvvmCross.Navigation;
    using MvvmCross.Plugin.Messenger;
    using CustomerMobile.Core.Services;
    using CustomerMobile.Core.ViewModels.General;
    using CustomerMobile.Core.ViewModels.Form;
    using CustomerMobile.Core.ViewModels.Settings.ManageCreditCards;
    using CustomerMobile.Core.ViewModels.Settings.ManageBankDetails;
    using CustomerMobile.Core.ViewModels.Settings.SmoothPay;
    using CustomerMobile.Core.ViewModels.Settings.SetupDirectDebit;
    using CustomerMobile.Core.Messages;
    using CustomerMobile.Core.Models;
    using CustomerMobile.Core.Services.Interfaces;
    using CustomerMobile.Core.Models.WebResponses.Settings;
    using CustomerMobile.Core.Navigation;

    public class SettingsViewModel : BaseModalFormViewModel
    {
        private readonly ILocalizableStringsService _localizableStringsService;
        private readonly ISettingsService _settingsService;
        private readonly ILoadingAnimationService _loadingAnimationService;

        /// <summary>
        /// Null until a fetch succeeds; GetPaymentSection and the payment commands each test for
        /// null before reading flags.
        /// </summary>
        private PaymentSettings _paymentSettings;
        /// <summary>
        /// Picked by type from the server's list. A null reminder entry hides the whole
        /// notifications section; the outages entry is never displayed and is only posted back
        /// alongside the reminder entry.
        /// </summary>
        private NotificationSetting _reminderNotificationSetting;
        private NotificationSetting _outagesNotificationSetting;

        private readonly IPushNotificationDeviceService _pushNotificationDeviceService;
        private readonly IAlertService _alertService;
        /// <summary>
        /// Keeping the MvvmCross subscription tokens in fields keeps the subscriptions alive and
        /// gives CloseSelf what it needs to unsubscribe.
        /// </summary>
        private readonly MvxSubscriptionToken _refreshSettingsToken;
        private readonly MvxSubscriptionToken _refreshSettingsFromCacheToken;
        private readonly IMvxMessenger _messenger;
        private readonly IPhoneService _phoneService;
        private readonly IAnalyticsService _analyticsService;
        private readonly IMvxNavigationService _navigationService;

        public SettingsViewModel(ILocalizableStringsService localizableStringsService,
            ISettingsService settingsService,
            ILoadingAnimationService loadingAnimationService,
            IPushNotificationDeviceService pushNotificationDeviceService,
            IAlertService alertService,
            IMvxMessenger messenger,
            IPhoneService phoneService,
            IAnalyticsService analyticsService,
            IMvxNavigationService navigationService)
        {
            _localizableStringsService = localizableStringsService;
            _settingsService = settingsService;
            _loadingAnimationService = loadingAnimationService;
            _pushNotificationDeviceService = pushNotificationDeviceService;
            _alertService = alertService;
            _messenger = messenger;
            _phoneService = phoneService;
            // Subscribing in the constructor means a refresh message can run its handler even
            // before the view has appeared.
            _refreshSettingsToken = _messenger.Subscribe<RefreshSettingsMessage>(HandleRefreshSettings);
            _refreshSettingsFromCacheToken = _messenger.Subscribe<RefreshSettingsFromCacheMessage>(HandleRefreshSettingsFromCache);
            _analyticsService = analyticsService;
            _navigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));

            Title = _localizableStringsService.GetStringForKey("Settings");
        }

        /// <summary>
        /// With showLoading true the connection is checked first, and if it is down the method
        /// returns silently. With false, as the message handler passes, the check and the overlay
        /// are both skipped: !showLoading is true, so the fetch runs straight away.
        /// </summary>
        private async void RefreshNotificationSettingsFromAPI(Boolean showLoading = true)
        {
            if (!showLoading || _settingsService.CheckConnection())
            {
                if (showLoading && !ViewEnteredBackground)
                {
                    _loadingAnimationService.Start(_localizableStringsService.GetStringForKey("GenericLoadingTitle"), true, false);
                }
                var settings = await _settingsService.GetSettings();
                // ViewEnteredBackground is tested again after the await because the view can go to
                // the background while the fetch is pending.
                if (showLoading && !ViewEnteredBackground)
                {
                    _loadingAnimationService.Stop();
                }

                // All three parts must be present. If any is null, the maintenance handler is
                // tried first, and only when it returns false is the generic error shown, whose OK
                // button dismisses the modal views.
                if (settings != null && settings.PaymentSettings != null && settings.NotificationSettings != null)
                {
                    _paymentSettings = settings.PaymentSettings;
                    // FirstOrDefault yields null when no entry of that type exists; if the list
                    // holds duplicates, the first one wins.
                    _reminderNotificationSetting = settings.NotificationSettings.FirstOrDefault(x => x.NotificationSettingType == NotificationSettingType.Reminder);
                    _outagesNotificationSetting = settings.NotificationSettings.FirstOrDefault(x => x.NotificationSettingType == NotificationSettingType.Outages);

                    ReloadSections();
                }
                else if(!await CheckAndHandleDownForMaintenance(false))
                {
                    _alertService.DisplayAlertWithCompletionBlock(null, _localizableStringsService.GetStringForKey("GeneralAPIErrorMessage"), _localizableStringsService.GetStringForKey("AlertOkText"), new MvxCommand(() => DismissModalViews.Execute()));
                }
            }
        }

        /// <summary>
        /// Every appearance refetches with the loading overlay, including a return from a pushed
        /// payment screen.
        /// </summary>
        public override void ViewAppearing()
        {
            base.ViewAppearing();
            
            RefreshNotificationSettingsFromAPI(true);
        }

        /// <summary>
        /// The notifications section goes first when it exists and the payment section is always
        /// added. Sections is replaced as a whole array, so bindings see one change per rebuild.
        /// </summary>
        private void ReloadSections()
        {
            var sections = new List<FormSectionViewModel>();

            var notificationsSection = GetNotificationsSection();
            if (notificationsSection != null)
            {
                sections.Add(notificationsSection);
            }

            sections.Add(GetPaymentSection());

            Sections = sections.ToArray();
        }

        /// <summary>
        /// Applies the new switch value to the setting before posting so that the posted array
        /// carries it. Both notification entries are sent together whichever switch changed. A null
        /// response rolls back by applying !isSwitchedOn. For example, turning SMS on sets SendSMS
        /// true, posts, and on failure sets it back to false.
        /// </summary>
        private async void PostReminderPreference(Action<Boolean> UpdateSwitchBlock, Boolean isSwitchedOn)
        {
            UpdateSwitchBlock(isSwitchedOn);

            if (!ViewEnteredBackground)
            {
                _loadingAnimationService.Start(_localizableStringsService.GetStringForKey("GenericLoadingTitle"), true, false);
            }
            var response = await _settingsService.PostUserNotificationSettings(new NotificationSetting[]{_reminderNotificationSetting, _outagesNotificationSetting});
            if (!ViewEnteredBackground)
            {
                _loadingAnimationService.Stop();
            }

            if (response != null)
            {
                // A response whose Settings list is null clears both fields, so the next rebuild
                // drops the notifications section.
                _reminderNotificationSetting = response.Settings != null ? response.Settings.FirstOrDefault(x => x.NotificationSettingType == NotificationSettingType.Reminder) : null;
                _outagesNotificationSetting = response.Settings != null ? response.Settings.FirstOrDefault(x => x.NotificationSettingType == NotificationSettingType.Outages) : null;
            }
            else
            {
                UpdateSwitchBlock(!isSwitchedOn);
            }

            // Rebuilding in every case makes the switches show either the server's values or the
            // rolled-back value. The maintenance check is started without awaiting its result.
            ReloadSections();
            CheckAndHandleDownForMaintenance(false);
        }

        /// <summary>
        /// Returns null when no Reminder entry was found; ReloadSections then leaves the section
        /// out.
        /// </summary>
        private FormSectionViewModel GetNotificationsSection()
        {
            if (_reminderNotificationSetting == null)
            {
                return null;
            }

            FormSectionViewModel formSection = Mvx.IoCProvider.IoCConstruct<FormSectionViewModel>();
            formSection.HeaderText = _localizableStringsService.GetStringForKey("SettingsScreenNotificationsSectionHeaderTitle");

            List<FormSectionItemViewModel> sectionItems = new List<FormSectionItemViewModel>();

            // Master reminder switch; its Notify value also decides whether the SMS and push rows
            // are added beneath it.
            sectionItems.Add(new FormSwitchLineItemViewModel 
            {
                TitleText = _localizableStringsService.GetStringForKey("SettingsScreenBillReminders"),
                IsSwitchedOn = _reminderNotificationSetting.Notify.GetValueOrDefault(),
                IsEnabled = _reminderNotificationSetting.CanSetNotification.GetValueOrDefault(),
                OnChange = (isSwitchedOn) => 
                {
                    _analyticsService.TrackEvent(isSwitchedOn ? "notification_on" : "notification_off");
                    // The callback writes Notify on whatever object _reminderNotificationSetting
                    // holds when PostReminderPreference invokes it.
                    PostReminderPreference((switchValue) => 
                    {
                        _reminderNotificationSetting.Notify = switchValue;
                    }, isSwitchedOn);
                }
            });

            // The sub-rows exist only while Notify is true, so turning the master switch on makes
            // the SMS and push rows appear once the post finishes and the sections are rebuilt.
            AddNotificationItems(sectionItems, _reminderNotificationSetting);

            formSection.Items = sectionItems.ToArray();

            return formSection;
        }

        /// <summary>
        /// The row closures capture the object passed in. Because ReloadSections rebuilds the rows
        /// after every post, rows built later capture whatever object the field holds at that
        /// point.
        /// </summary>
        private void AddNotificationItems(List<FormSectionItemViewModel> sectionItems, NotificationSetting notificationSetting)
        {
            if (notificationSetting.Notify.GetValueOrDefault())
            {
                sectionItems.Add(new FormSwitchLineItemViewModel
                {
                    TitleText = _localizableStringsService.GetStringForKey("SettingsScreenSmsNotifications"),
                    IsSwitchedOn = notificationSetting.SendSMS.GetValueOrDefault(),
                    IsEnabled = notificationSetting.CanSetNotification.GetValueOrDefault(),
                    OnChange = (isSwitchedOn) => 
                    {
                        _analyticsService.TrackEvent(isSwitchedOn ? "notification_sms_on" : "notification_sms_off");
                        PostReminderPreference((switchValue) => 
                        {
                            notificationSetting.SendSMS = switchValue;
                        }, isSwitchedOn);
                    },
                    IsIndented = true
                });

                sectionItems.Add(new FormSwitchLineItemViewModel
                {
                    TitleText = _localizableStringsService.GetStringForKey("SettingsScreenPushNotifications"),
                    IsSwitchedOn = _pushNotificationDeviceService.IsPushNotificationPermissionsGranted() ? notificationSetting.SendPushNotification.GetValueOrDefault() : false,
                    IsEnabled = notificationSetting.CanSetNotification.GetValueOrDefault(),
                    OnChange = (isSwitchedOn) => 
                    {
                        // Turning push on without OS permission posts nothing and tracks no event.
                        // Both alert commands reset SendPushNotification to false and rebuild,
                        // which flips the switch back, and the second command also opens the OS
                        // notification settings.
                        if (isSwitchedOn && !_pushNotificationDeviceService.IsPushNotificationPermissionsGranted())
                        {
                            _alertService.DisplayAlertWithNeutralButton(null, _localizableStringsService.GetStringForKey("SettingsScreenNoPushPermissionMessage"), _localizableStringsService.GetStringForKey("SettingsScreenNoPushPermissionOKButtonTitle"), _localizableStringsService.GetStringForKey("SettingsScreenNoPushPermissionGoToSettingsButtonTitle"), null, new MvxCommand(() => 
                            {
                                notificationSetting.SendPushNotification = false;
                                ReloadSections();
                            }), new MvxCommand(() => 
                            {
                                notificationSetting.SendPushNotification = false;
                                ReloadSections();
                                _pushNotificationDeviceService.RedirectToOSPushNotificationSettingsScreen();
                            }));

                            return;
                        }

                        _analyticsService.TrackEvent(isSwitchedOn ? "notification_push_on" : "notification_push_off");

                        PostReminderPreference((switchValue) => 
                        {
                            notificationSetting.SendPushNotification = switchValue;
                        }, isSwitchedOn);
                    },
                    IsIndented = true
                });
            }
        }

        /// <summary>
        /// Always built. The card row is always added, the bank transfers row needs
        /// IsBankingActionAuthorised, and the direct debit and smooth pay rows need
        /// ShouldDisplayPaymentOptions. With null payment settings, only the card row appears.
        /// </summary>
        private FormSectionViewModel GetPaymentSection()
        {
            FormSectionViewModel paymentSection = Mvx.IoCProvider.IoCConstruct<FormSectionViewModel>();
            paymentSection.HeaderText = _localizableStringsService.GetStringForKey("SettingsScreenPaymentSectionHeaderTitle");

            List<FormSectionItemViewModel> sectionItems = new List<FormSectionItemViewModel>();

            sectionItems.Add(new FormActionLineItemViewModel()
            {
                TitleText = _localizableStringsService.GetStringForKey("SettingsScreenPaymentSectionManageCardsTitle"),
                Action = NavigateToManageCardAction
            });

            if (_paymentSettings != null && _paymentSettings.IsBankingActionAuthorised)
            {
                sectionItems.Add(new FormActionLineItemViewModel()
                {
                    TitleText = _localizableStringsService.GetStringForKey("SettingsScreenPaymentSectionManageBankTransfersTitle"),
                    Action = NavigateToManageBankAccountAction
                });
            }

            if (_paymentSettings != null && _paymentSettings.ShouldDisplayPaymentOptions)
            {
                sectionItems.Add(new FormActionLineItemViewModel()
                {
                    TitleText = _localizableStringsService.GetStringForKey("SettingsScreenPaymentSectionSetupDirectDebitTitle"),
                    Action = NavigateToSetupDirectDebitAction
                });

                sectionItems.Add(new FormActionLineItemViewModel()
                {
                    TitleText = _localizableStringsService.GetStringForKey("SettingsScreenPaymentSectionSetupSmoothPayTitle"),
                    Action = NavigateToSetupSmoothPayAction
                });
            }

            paymentSection.Items = sectionItems.ToArray();

            return paymentSection;
        }

        /// <summary>
        /// Each read returns a new command that pushes the target screen, whereas the confirmed
        /// direct debit and smooth pay flows open theirs modally.
        /// </summary>
        public IMvxCommand NavigateToManageCardAction => new MvxCommand(() => {
            _navigationService.Navigate<ManageCreditCardListViewModel>(
                MvxBundleCreator.GetNavigationBundle(NavigationType.Push));
        });

        public IMvxCommand NavigateToManageBankAccountAction => new MvxCommand(() => {
            _navigationService.Navigate<ManageBankDetailsViewModel>(
                MvxBundleCreator.GetNavigationBundle(NavigationType.Push));
        });

        /// <summary>
        /// There are three cases. If smooth pay is authorised, a confirmation appears and Continue
        /// opens SmoothPayViewModel. If settings are loaded but smooth pay is not authorised, the
        /// server's EasyPayMessage is shown, or an empty string when it is null. If settings are
        /// not loaded, a generic not-available message is shown. Both alert cases offer a call
        /// button.
        /// </summary>
        public IMvxCommand NavigateToSetupSmoothPayAction => new MvxCommand(() => {
            if (_paymentSettings != null && _paymentSettings.IsSmoothPayActionAuthorised)
            {
                _alertService.DisplayConfirmationWithCompletionBlock(null, _localizableStringsService.GetStringForKey("SmoothPayInfoSettings"), _localizableStringsService.GetStringForKey("AlertContinueButtonText"), _localizableStringsService.GetStringForKey("AlertCancelButtonText"), new MvxCommand(() => 
                {
                    _navigationService.Navigate<SmoothPayViewModel>(
                        MvxBundleCreator.GetNavigationBundle(NavigationType.Modal));
                }), null);
            }
            else if (_paymentSettings != null && !_paymentSettings.IsSmoothPayActionAuthorised)
            {
                _alertService.DisplayAlertWithNeutralButton(null, _paymentSettings.EasyPayMessage != null ? _paymentSettings.EasyPayMessage : String.Empty, _localizableStringsService.GetStringForKey("AlertOkText"), _localizableStringsService.GetStringForKey("PhoneCallButtonTitle"), null, null, new MvxCommand(() => _phoneService.Call(_localizableStringsService.GetStringForKey("PhoneNumberPelbedor"))));
            }
            else
            {
                _alertService.DisplayAlertWithNeutralButton(null, _localizableStringsService.GetStringForKey("ManageBankAccountActionNotAvailableMessage"), _localizableStringsService.GetStringForKey("AlertOkText"), _localizableStringsService.GetStringForKey("PhoneCallButtonTitle"), null, null, new MvxCommand(() => _phoneService.Call(_localizableStringsService.GetStringForKey("PhoneNumberPelbedor"))));
            }
        });

        /// <summary>
        /// Only IsBankingActionAuthorised is checked here. If settings are null or the flag is
        /// false, the not-available alert with a call button appears instead of the confirmation.
        /// </summary>
        public IMvxCommand NavigateToSetupDirectDebitAction => new MvxCommand(() => {
            if (_paymentSettings != null && _paymentSettings.IsBankingActionAuthorised)
            {
                _alertService.DisplayConfirmationWithCompletionBlock(null, _localizableStringsService.GetStringForKey("DirectDebitWarningSettings"), _localizableStringsService.GetStringForKey("AlertContinueButtonText"), _localizableStringsService.GetStringForKey("AlertCancelButtonText"), new MvxCommand(() =>
                {
                    _navigationService.Navigate<DirectDebitOptionsViewModel>(
                        MvxBundleCreator.GetNavigationBundle(NavigationType.Modal));
                }), null);
            }
            else
            {
                _alertService.DisplayAlertWithNeutralButton(null, _localizableStringsService.GetStringForKey("ManageBankAccountActionNotAvailableMessage"), _localizableStringsService.GetStringForKey("AlertOkText"), _localizableStringsService.GetStringForKey("PhoneCallButtonTitle"), null, null, new MvxCommand(() => _phoneService.Call(_localizableStringsService.GetStringForKey("PhoneNumberPelbedor"))));
            }
        });

        /// <summary>
        /// Quiet refresh: passing false skips both the connection check and the loading overlay.
        /// </summary>
        private void HandleRefreshSettings(RefreshSettingsMessage refreshSettings)
        {
            RefreshNotificationSettingsFromAPI(false);
        }

        /// <summary>
        /// Replaces only _paymentSettings. The notification fields keep their last values, and a
        /// null result leaves only the card row in the payment section.
        /// </summary>
        private async void HandleRefreshSettingsFromCache(RefreshSettingsFromCacheMessage refreshSettings)
        {
            // Simply refresh the sections and don't do any unnecessary API calls.
            _paymentSettings = await _settingsService.GetPaymentSettings();
            ReloadSections();
        }

        public override IMvxAsyncCommand CloseSelf
        {
            get
            {
                return new MvxAsyncCommand(() =>
                {
                    // Unsubscribe from every message subscription before closing this view model.
                    _messenger.Unsubscribe<RefreshSettingsMessage>(_refreshSettingsToken);
                    _messenger.Unsubscribe<RefreshSettingsFromCacheMessage>(_refreshSettingsFromCacheToken);
                    // Returning the base command's task means callers of ExecuteAsync wait until
                    // the close itself has finished.
                    return base.CloseSelf.ExecuteAsync();
                });
            }
        }
    }
}
