/*
 * Drives the wireless broadband dashboard page. SetData copies a WirelessBroadband model into
 * bindable flags and display strings for data usage, the first active top-up, the reset date and
 * the remaining top-ups message. The top-up button asks for confirmation through the alert
 * service; on confirm, the model's available data pack is posted through the product service, a
 * success modal is shown and availability is updated from the response. The summary and
 * change-plan buttons open modal screens with the same model. SetData must run before any command,
 * since all of them read _selectedWirelessBroadband, and SetPlatform chooses the success message
 * style.
 */
using System;
using System.Globalization;
using System.Net;
using CustomerMobile.Core.Models;
using CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Wireless;
using CustomerMobile.Core.ViewModels.Dashboard.Wireless;
using CustomerMobile.Core.Navigation;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.Utilities;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using BroadbandModels = CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Wireless;

namespace CustomerMobile.Core.ViewModels.Dashboard.Wireless
{
    public class WirelessBroadbandPagedViewModel : BasePagedViewModel
    {
        private ILocalizableStringsService _localizableStringsService;
        private IAlertService _alertService;
        private IProductService _productService;
        private ILoadingAnimationService _loadingAnimationService;

        /// <summary>
        /// Model from the last SetData call; every command and setter helper reads it.
        /// </summary>
        BroadbandModels.WirelessBroadband _selectedWirelessBroadband;
        private readonly IMvxNavigationService _navigationService;
        /// <summary>
        /// Set by SetPlatform; chooses the success message type after a top-up.
        /// </summary>
        bool _isIOSPlatform;

        /// <summary>
        /// Backing fields for the bindable properties below; each setter raises its own property
        /// change.
        /// </summary>
        bool _isEndless;
        bool _isUnlimited;
        bool _isTopUpAvailable;
        bool _shouldHideTopUp;
        bool _isChangePlanAvailable;
        string _dataUsedText;
        string _dataCapText;
        string _dataCapUnit;
        string _dataUsedUnit;
        double _dataPercentageAvailable;
        float _topUpDataPercentageAvailable;
        string _topUpButtonText;
        string _topUpModalDisplayMessage;
        string _topUpURL;
        string _topUpModalConfirmationButtonText;
        string _viewSummaryButtonText;
        string _changePlanButtonText;
        string _dataResetDate;
        string _nextAvailableTopUpDate;
        string _currentTopUpInfoText;
        string _topUpUsedDataText;
        string _topUpExpiryDateText;

        /// <summary>
        /// If this is never called, the flag stays false and the success modal after a top-up uses
        /// the TopUpStandard type.
        /// </summary>
        public void SetPlatform(bool isIOS)
        {
            _isIOSPlatform = isIOS;
        }

        public bool IsEndless
        {
            get => _isEndless;
            set
            {
                _isEndless = value;
                RaisePropertyChanged(() => IsEndless);
            }
        }

        public bool IsUnlimited
        {
            get => _isUnlimited;
            set
            {
                _isUnlimited = value;
                RaisePropertyChanged(() => IsUnlimited);
            }
        }

        public bool IsTopUpAvailable
        {
            get => _isTopUpAvailable;
            set
            {
                _isTopUpAvailable = value;
                RaisePropertyChanged(() => IsTopUpAvailable);
            }
        }

        /// <summary>
        /// True when the model has no active top-ups, using the same null-or-empty test that
        /// SetActiveTopUp uses.
        /// </summary>
        public bool ShouldHideTopUp
        {
            get => _shouldHideTopUp;
            set
            {
                _shouldHideTopUp = value;
                RaisePropertyChanged(() => ShouldHideTopUp);
            }
        }

        public bool IsChangePlanAvailable
        {
            get => _isChangePlanAvailable;
            set
            {
                _isChangePlanAvailable = value;
                RaisePropertyChanged(() => IsChangePlanAvailable);
            }
        }

        public string DataUsedText
        {
            get => _dataUsedText;
            set
            {
                _dataUsedText = value;
                RaisePropertyChanged(() => DataUsedText);
            }
        }

        public string DataCapText
        {
            get => _dataCapText;
            set
            {
                _dataCapText = value;
                RaisePropertyChanged(() => DataCapText);
            }
        }

        public string DataCapUnit
        {
            get => _dataCapUnit;
            set
            {
                _dataCapUnit = value;
                RaisePropertyChanged(() => DataCapUnit);
            }
        }

        public string DataUsedUnit
        {
            get => _dataUsedUnit;
            set
            {
                _dataUsedUnit = value;
                RaisePropertyChanged(() => DataUsedUnit);
            }
        }

        /// <summary>
        /// Fraction of the cap used, set by SetDataUsed: 1.0 for unlimited plans, used/cap when a
        /// cap exists, and 0 when nothing is used or no cap is given.
        /// </summary>
        public double DataPercentageAvailable
        {
            get => _dataPercentageAvailable;
            set
            {
                _dataPercentageAvailable = value;
                RaisePropertyChanged(() => DataPercentageAvailable);
            }
        }

        /// <summary>
        /// Used/cap fraction of the first active top-up only.
        /// </summary>
        public float TopUpDataPercentageAvailable
        {
            get => _topUpDataPercentageAvailable;
            set
            {
                _topUpDataPercentageAvailable = value;
                RaisePropertyChanged(() => TopUpDataPercentageAvailable);
            }
        }

        public string TopUpButtonText
        {
            get => _topUpButtonText;
            set
            {
                _topUpButtonText = value;
                RaisePropertyChanged(() => TopUpButtonText);
            }
        }

        public string TopUpModalDisplayMessage
        {
            get => _topUpModalDisplayMessage;
            set
            {
                _topUpModalDisplayMessage = value;
                RaisePropertyChanged(() => TopUpModalDisplayMessage);
            }
        }
        public string TopUpURL
        {
            get => _topUpURL;
            set
            {
                _topUpURL = value;
                RaisePropertyChanged(() => TopUpURL);
            }
        }

        public string TopUpModalConfirmationButtonText
        {
            get => _topUpModalConfirmationButtonText;
            set
            {
                _topUpModalConfirmationButtonText = value;
                RaisePropertyChanged(() => TopUpModalConfirmationButtonText);
            }
        }

        public string ViewSummaryButtonText
        {
            get => _viewSummaryButtonText;
            set
            {
                _viewSummaryButtonText = value;
                RaisePropertyChanged(() => ViewSummaryButtonText);
            }
        }

        public string ChangePlanButtonText
        {
            get => _changePlanButtonText;
            set
            {
                _changePlanButtonText = value;
                RaisePropertyChanged(() => ChangePlanButtonText);
            }
        }

        public string DataResetDate
        {
            get => _dataResetDate;
            set
            {
                _dataResetDate = value;
                RaisePropertyChanged(() => DataResetDate);
            }
        }

        /// <summary>
        /// Holds whichever message SetRemainingTopUpsText last received: either the remaining
        /// top-ups text or the next available date message.
        /// </summary>
        public string NextAvailableTopUpDate
        {
            get => _nextAvailableTopUpDate;
            set
            {
                _nextAvailableTopUpDate = value;
                RaisePropertyChanged(() => NextAvailableTopUpDate);
            }
        }

        public string CurrentTopUpInfoText
        {
            get => _currentTopUpInfoText;
            set
            {
                _currentTopUpInfoText = value;
                RaisePropertyChanged(() => CurrentTopUpInfoText);
            }
        }

        public string TopUpUsedDataText
        {
            get => _topUpUsedDataText;
            set
            {
                _topUpUsedDataText = value;
                RaisePropertyChanged(() => TopUpUsedDataText);
            }
        }

        public string TopUpExpiryDateText
        {
            get => _topUpExpiryDateText;
            set
            {
                _topUpExpiryDateText = value;
                RaisePropertyChanged(() => TopUpExpiryDateText);
            }
        }

        /// <summary>
        /// Opens the change-plan screen modally, passing the current model.
        /// </summary>
        public IMvxCommand ChangePlanButtonCommand
        {
            get => new MvxCommand(() =>
            {
                _navigationService.Navigate<WirelessBroadbandChangePlanViewModel, WirelessBroadband>(
                    _selectedWirelessBroadband,
                    MvxBundleCreator.GetNavigationBundle(NavigationType.Modal, true));
            });
        }

        public IMvxCommand TopUpButtonCommand
        {
            get => new MvxCommand(() =>
            {
                // Does nothing while IsTopUpAvailable is false; otherwise the alert's confirm
                // button runs ConfirmTopUpWirelessBroadband.
                if (IsTopUpAvailable)
                {
                    _alertService.DisplayConfirmationWithCompletionBlock(null,
                    TopUpModalDisplayMessage,
                    TopUpModalConfirmationButtonText,
                    _localizableStringsService.GetStringForKey(LocalizableStrings.AlertCancelButtonText),
                    ConfirmTopUpWirelessBroadband);
                }              
            });
        }

        public IMvxCommand ViewSummaryButtonCommand
        {
            get => new MvxCommand(() =>
            {
                // The summary screen receives this same model through its Prepare method.
                _navigationService.Navigate<Summary.WirelessBroadbandSummaryViewModel, WirelessBroadband>(
                   _selectedWirelessBroadband,
                   MvxBundleCreator.GetNavigationBundle(NavigationType.Modal, true));
            });
        }

        /// <summary>
        /// Posts the top-up only when the product service reports a connection. Without a
        /// connection it falls through to CheckAndHandleDownForMaintenance and shows the generic
        /// error only when that returns false.
        /// </summary>
        protected IMvxCommand ConfirmTopUpWirelessBroadband
        {
            get => new MvxCommand(async () =>
            {
                if (_productService.CheckConnection())
                {
                    // The loading overlay is stopped as soon as the post returns, before the
                    // status check, so neither result branch leaves it running.
                    _loadingAnimationService.Start(_localizableStringsService.GetStringForKey("GenericLoadingTitle"), true, true);
                    var topUpResponse = await _productService.PostWirelessBroadbandTopUp(_selectedWirelessBroadband.AvailableDataPackForTopUp);
                    _loadingAnimationService.Stop();
                    // Both 202 Accepted and 200 OK count as success; any other status shows the
                    // generic API error alert.
                    if (topUpResponse.StatusCode == HttpStatusCode.Accepted ||
                        topUpResponse.StatusCode == HttpStatusCode.OK)
                    {
                        // Missing messages become empty strings, so the modal text is the two
                        // messages separated by a blank line.
                        var successMessage = _selectedWirelessBroadband.TopUpSuccessDisplayMessage != null
                            ? _selectedWirelessBroadband.TopUpSuccessDisplayMessage
                            : string.Empty;
                        var availabilityMessage = _selectedWirelessBroadband.TopUpAvailabilityDisplayMessage != null
                            ? _selectedWirelessBroadband.TopUpAvailabilityDisplayMessage
                            : string.Empty;
                        // The success navigation is awaited before UpdateTopUpSucess changes
                        // availability.
                        await _navigationService.Navigate<General.SuccessMessageViewModel, SuccessMessage>(
                            new SuccessMessage
                            {
                                Message = $"{successMessage}\n\n{availabilityMessage}",
                                Type = _isIOSPlatform ? SuccessMessageType.TextOnly : SuccessMessageType.TopUpStandard
                            },
                            MvxBundleCreator.GetNavigationBundle(NavigationType.Modal, true));
                        // A missing RemainingTopUps is passed as -1, which UpdateTopUpSucess
                        // treats like zero and so turns further top-ups off.
                        UpdateTopUpSucess(topUpResponse.RemainingTopUps != null ? topUpResponse.RemainingTopUps.Value : -1, topUpResponse.RemainingTopUpsDisplayText);
                    }
                    else
                    {
                        _alertService.DisplayAlertWithCompletionBlock(
                            null,
                            _localizableStringsService.GetStringForKey(LocalizableStrings.GeneralAPIErrorMessage),
                            _localizableStringsService.GetStringForKey(LocalizableStrings.AlertOkText),
                            new MvxCommand(() =>
                            {
                                // The completion command does nothing.
                                return;
                            }));
                    }

                    // Skips the maintenance check below once a top-up request has been made.
                    return;
                }

                if (!await CheckAndHandleDownForMaintenance())
                {
                    _alertService.DisplayAlertWithCompletionBlock(
                      null,
                      _localizableStringsService.GetStringForKey(LocalizableStrings.GeneralAPIErrorMessage),
                      _localizableStringsService.GetStringForKey(LocalizableStrings.AlertOkText),
                      new MvxCommand(() =>
                      {
                          return;
                      }));
                }
            });
        }

        /// <summary>
        /// Any positive count keeps top-ups available; 0 or the -1 passed for a missing count turns
        /// them off. The display text always replaces NextAvailableTopUpDate, even when it is null.
        /// </summary>
        private void UpdateTopUpSucess(int topUpRemainingValue, string topUpRemainingDisplayString)
        {
            if (topUpRemainingValue > 0)
            {
                IsTopUpAvailable = true;
            }
            else
            {
                IsTopUpAvailable = false;
            }

            SetRemainingTopUpsText(topUpRemainingDisplayString);
        }

        public WirelessBroadbandPagedViewModel(
            ILocalizableStringsService localizableStringsService,
            IAlertService alertService,
            IProductService productService,
            ILoadingAnimationService loadingAnimationService,
            IMvxNavigationService navigationService)
        {
            _localizableStringsService = localizableStringsService;
            _alertService = alertService;
            _productService = productService;
            _loadingAnimationService = loadingAnimationService;
            // Only the navigation service is null-checked; the other services are stored as given.
            _navigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));

            // ServiceType comes from the base page view model and marks this page as a broadband
            // product.
            ServiceType = Models.Dashboard.ProductType.Broadband;
        }

        /// <summary>
        /// Can be called again with a new model. Each call overwrites the flags, but helpers whose
        /// source value is null or empty leave their properties as they were.
        /// </summary>
        public void SetData(BroadbandModels.WirelessBroadband wirelessBroadband)
        {
            Title = wirelessBroadband.InternetType;
            _selectedWirelessBroadband = wirelessBroadband;

            ViewSummaryButtonText = _localizableStringsService.GetStringForKey(LocalizableStrings.ViewSummaryButton);
            ChangePlanButtonText = _localizableStringsService.GetStringForKey(LocalizableStrings.ChangePlanButton);

            DataCapUnit = _selectedWirelessBroadband.DataCapUnit;
            DataUsedUnit = _selectedWirelessBroadband.DataUsedUnit;

            // A null or whitespace-only InternetType becomes an empty product name, while Title
            // above takes the raw value.
            ProductName = !string.IsNullOrWhiteSpace(wirelessBroadband.InternetType) ? wirelessBroadband.InternetType : string.Empty;
            // Each nullable flag falls back to false when the model omits it.
            IsTopUpAvailable = wirelessBroadband.IsTopUpAvailable != null ? wirelessBroadband.IsTopUpAvailable.Value : false;
            ShouldHideTopUp = (wirelessBroadband.ActiveTopUps == null ||
                               wirelessBroadband.ActiveTopUps.Length <= 0);
            IsUnlimited = wirelessBroadband.IsUnlimited != null ? wirelessBroadband.IsUnlimited.Value : false;
            IsChangePlanAvailable = wirelessBroadband.IsChangePlanAvailable != null ? wirelessBroadband.IsChangePlanAvailable.Value : false;
            IsEndless = wirelessBroadband.IsEndless != null ? wirelessBroadband.IsEndless.Value : false;

            // SetDataUsed must run after IsUnlimited is set, because it reads that property to
            // choose the unlimited branch.
            SetDataPack();
            SetActiveTopUp();
            SetDataResetDate();
            SetDataUsed();
        }

        /// <summary>
        /// Copies the top-up pack texts only when a pack is offered; with no pack, the earlier
        /// button and modal texts remain.
        /// </summary>
        private void SetDataPack()
        {
            if (_selectedWirelessBroadband.AvailableDataPackForTopUp != null)
            {
                TopUpButtonText = _selectedWirelessBroadband.AvailableDataPackForTopUp.TopUpButtonText;
                TopUpModalDisplayMessage = _selectedWirelessBroadband.AvailableDataPackForTopUp.TopUpModalDisplayMessage;
                TopUpModalConfirmationButtonText = _selectedWirelessBroadband.AvailableDataPackForTopUp.TopUpModalConfirmationButtonText;
                TopUpURL = _selectedWirelessBroadband.AvailableDataPackForTopUp.TopUpURL;
            }
        }

        /// <summary>
        /// Only the first active top-up feeds this page's top-up texts and bar; the summary screen
        /// lists all of them.
        /// </summary>
        private void SetActiveTopUp()
        {
            if (_selectedWirelessBroadband.ActiveTopUps != null &&
               _selectedWirelessBroadband.ActiveTopUps.Length > 0)
            {
                // Handling top ups for now, get the first array item
                var activeTopUpItem = _selectedWirelessBroadband.ActiveTopUps[0];

                CurrentTopUpInfoText = activeTopUpItem.Description;

                // When the amount is missing, DataUsed?.ToString yields null and only the unit is
                // shown; 1.5 with GB gives 1.50GB, and zero shows as 0.00 followed by the unit.
                TopUpUsedDataText = string.Format(
                    _localizableStringsService.GetStringForKey(LocalizableStrings.TopUpUsed),
                    $"{activeTopUpItem.DataUsed?.ToString("0.00", new CultureInfo("en-NZ")) + activeTopUpItem.DataUsedUnit}");

                // A missing expiry fills the template with an empty string.
                var expiryDate = activeTopUpItem.ExpiryDate != null
                    ? $"{activeTopUpItem.ExpiryDate.Value.ToNewZealandStandardTime().ToString("dd/MM/yyyy")}"
                    : string.Empty;

                TopUpExpiryDateText = string.Format(
                    _localizableStringsService.GetStringForKey(LocalizableStrings.TopUpExpiryDate),
                    $"{expiryDate}");

                // With a lifted comparison, a null DataUsed fails the > 0 test, so the division
                // runs only with a positive amount and a cap: 3 of 12 gives 0.25.
                TopUpDataPercentageAvailable = activeTopUpItem.DataUsed > 0 && activeTopUpItem.DataCap != null ? (float)(activeTopUpItem.DataUsed.Value / activeTopUpItem.DataCap.Value) : 0;
            }
        }

        private void SetDataResetDate()
        {
            // The custom format passes {0} through as literal text, so a Day of 3 formats as 03{0}
            // followed by the month name, and string.Format then inserts the suffix GetDateSuffix
            // picks from the Day of ProductRollverDate, giving 03rd.
            var dataResetDate = _selectedWirelessBroadband.ProductRollverDate != null
                        ? string.Format(_selectedWirelessBroadband.ProductRollverDate.Value.ToNewZealandStandardTime().ToString("dd{0} MMMM"), GetDateSuffix(_selectedWirelessBroadband.ProductRollverDate.Value.Day))
                        : string.Empty;

            DataResetDate = string.Format(
                _localizableStringsService.GetStringForKey(LocalizableStrings.DataResetDate),
                $"{dataResetDate}");

            // A positive remaining count shows the remaining top-ups text; otherwise the next
            // available date message goes into the same property.
            if (_selectedWirelessBroadband.RemainingTopUps > 0)
            {
                SetRemainingTopUpsText(_selectedWirelessBroadband.RemainingTopUpsDisplayText);
            }
            else
            {
                SetRemainingTopUpsText(_selectedWirelessBroadband.NextAvailableTopUpDateDisplayMessage);
            }
        }

        /// <summary>
        /// Single writer for NextAvailableTopUpDate, shared by the initial load and the update
        /// after a top-up.
        /// </summary>
        private void SetRemainingTopUpsText(string remainingTopUps)
        {
            NextAvailableTopUpDate = remainingTopUps;
        }

        /// <summary>
        /// DataUsedText has two decimals in en-NZ culture. A missing DataUsed blanks only
        /// DataUsedText and leaves the bar and cap text as they were.
        /// </summary>
        private void SetDataUsed()
        {
            if (_selectedWirelessBroadband.DataUsed != null)
            {
                DataUsedText = _selectedWirelessBroadband.DataUsed.Value.ToString(
                        "0.00",
                        new CultureInfo("en-NZ"));


                // Unlimited plans show a full bar and the UsedFromUnlimited text, whatever the cap
                // is.
                if (IsUnlimited)
                {
                    DataPercentageAvailable = 1.00;
                    DataCapText = _localizableStringsService.GetStringForKey(LocalizableStrings.UsedFromUnlimited);
                    return;
                }


                if (_selectedWirelessBroadband.DataCap != null)
                {
                    // Used over cap, so 50 of 200 gives 0.25, and 300 of 200 gives 1.5 unchanged.
                    // A used amount of 0 or less gives 0 without dividing.
                    DataPercentageAvailable = _selectedWirelessBroadband.DataUsed.Value > 0
                                                ? (double)(_selectedWirelessBroadband.DataUsed.Value / _selectedWirelessBroadband.DataCap.Value) : 0;
                    DataCapText = _selectedWirelessBroadband.DataCapDisplayText;
                    return;
                }

                // With no cap on a plan that is not unlimited, the bar is empty and there is no
                // cap text.
                DataPercentageAvailable = 0;
                DataCapText = string.Empty;
                return;
            }

            DataUsedText = string.Empty;
        }

        /// <summary>
        /// 11, 12 and 13 fall to the default and get th; only 1, 21, 31, 2, 22, 3 and 23 get
        /// another suffix.
        /// </summary>
        private string GetDateSuffix(int date)
        {
            switch (date)
            {
                case 1:
                case 21:
                case 31:
                    return "st";
                case 2:
                case 22:
                    return "nd";
                case 3:
                case 23:
                    return "rd";
                default:
                    return "th";
            }
        }
    }
}
