/*
 * Drives one dashboard page for a single mobile service, showing a usage gauge that switches
 * between data, minutes and texts. SetData must run first: it stores the Mobile model that every
 * command and helper reads, sets the nickname and roaming state, and shows the data view by
 * default. The Data, Minutes and Text button commands each call a helper that rewrites the same
 * shared usage properties from the matching section of the model and records the active section in
 * MobileControl. The other two commands open the manage-plan screen modally or show the
 * speed-boost info text in an alert.
 */
using System;
using System.Globalization;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.Models.Dashboard;
using CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Mobile;
using CustomerMobile.Core.Navigation;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels.Dashboard.Mobile.ManagePlan;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MobileModel = CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Mobile.Mobile;

namespace CustomerMobile.Core.ViewModels.Dashboard.Mobile
{
    public class MobilePagedViewModel : BasePagedViewModel
    {
        ILocalizableStringsService _localizableStringsService;
        readonly IMvxNavigationService _navigationService;
        IAlertService _alertService;
        /// <summary>
        /// The model last passed to SetData. Every command and view helper dereferences it, so all
        /// of them need SetData to have run first.
        /// </summary>
        MobileModel _mobile;

        /// <summary>
        /// Records which usage section (data, minutes or text) the shared usage properties
        /// currently describe.
        /// </summary>
        private MobileControlType _mobileControl;
        private string _mobileNickName;

        public MobileControlType MobileControl
        {
            get => _mobileControl;
            set
            {
                _mobileControl = value;
                RaisePropertyChanged(() => MobileControl);
            }
        }

        public string MobileNickName
        {
            get => _mobileNickName;
            set
            {
                _mobileNickName = value;
                RaisePropertyChanged(() => MobileNickName);
            }
        }

        /// <summary>
        /// The fields below are shared by all three usage views. Whichever helper ran last decides
        /// their values, and each helper overwrites only the fields it touches.
        /// </summary>
        private string _manageMyPlanButtonTitle;
        private string _usedTitleText;
        private string _usedValueText;
        private string _usedFromText;
        private string _usedUnitText;
        /// <summary>
        /// Set from the active section's Percentage, or to 1 for a roaming line and for the text
        /// view.
        /// </summary>
        private float _usedPercentage;
        private bool _isUnlimited;
        private bool _isRoaming;
        private string _roamingTitleText;
        private string _viewUsageText;
        private string _speedBoostInfoText;
        private bool _shouldShowSpeedBoostInfoBubble;
        private string _dashSeparatorText;
        private string _planTypeText;
        private string _usageStatusText;
        private bool _shouldShowDashSeparator;
        private bool _shouldShowPlanTypeText;
        private bool _shouldShowUsageStatusText;
        private bool _isEndlessData;
        private bool _shouldAddTopMargin;

        public string ManageMyPlanButtonTitle
        {
            get => _manageMyPlanButtonTitle;
            set
            {
                _manageMyPlanButtonTitle = value;
                RaisePropertyChanged(() => ManageMyPlanButtonTitle);
            }
        }

        public string UsedTitleText
        {
            get => _usedTitleText;
            set
            {
                _usedTitleText = value;
                RaisePropertyChanged(() => UsedTitleText);
            }
        }

        public string UsedValueText
        {
            get => _usedValueText;
            set
            {
                _usedValueText = value;
                RaisePropertyChanged(() => UsedValueText);
            }
        }

        public string UsedFromText
        {
            get => _usedFromText;
            set
            {
                _usedFromText = value;
                RaisePropertyChanged(() => UsedFromText);
            }
        }

        public string UsedUnitText
        {
            get => _usedUnitText;
            set
            {
                _usedUnitText = value;
                RaisePropertyChanged(() => UsedUnitText);
            }
        }

        public float UsedPercentage
        {
            get => _usedPercentage;
            set
            {
                _usedPercentage = value;
                RaisePropertyChanged(() => UsedPercentage);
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

        public bool IsRoaming
        {
            get => _isRoaming;
            set
            {
                _isRoaming = value;
                RaisePropertyChanged(() => IsRoaming);
            }
        }

        public string RoamingTitleText
        {
            get => _roamingTitleText;
            set
            {
                _roamingTitleText = value;
                RaisePropertyChanged(() => RoamingTitleText);
            }
        }

        public string ViewUsageText
        {
            get => _viewUsageText;
            set
            {
                _viewUsageText = value;
                RaisePropertyChanged(() => ViewUsageText);
            }
        }

        public string SpeedBoostInfoText
        {
            get => _speedBoostInfoText;
            set
            {
                _speedBoostInfoText = value;
                RaisePropertyChanged(() => SpeedBoostInfoText);
            }
        }

        public bool ShouldShowSpeedBoostInfoBubble
        {
            get => _shouldShowSpeedBoostInfoBubble;
            set
            {
                _shouldShowSpeedBoostInfoBubble = value;
                RaisePropertyChanged(() => ShouldShowSpeedBoostInfoBubble);
            }
        }

        public string DashSeparatorText
        {
            get => _dashSeparatorText;
            set
            {
                _dashSeparatorText = value;
                RaisePropertyChanged(() => DashSeparatorText);
            }
        }

        public string PlanTypeText
        {
            get => _planTypeText;
            set
            {
                _planTypeText = value;
                RaisePropertyChanged(() => PlanTypeText);
            }
        }

        public string UsageStatusText
        {
            get => _usageStatusText;
            set
            {
                _usageStatusText = value;
                RaisePropertyChanged(() => UsageStatusText);
            }
        }

        public bool ShouldShowDashSeparator
        {
            get => _shouldShowDashSeparator;
            set
            {
                _shouldShowDashSeparator = value;
                RaisePropertyChanged(() => ShouldShowDashSeparator);
            }
        }

        public bool ShouldShowPlanTypeText
        {
            get => _shouldShowPlanTypeText;
            set
            {
                _shouldShowPlanTypeText = value;
                RaisePropertyChanged(() => ShouldShowPlanTypeText);
            }
        }

        public bool ShouldShowUsageStatusText
        {
            get => _shouldShowUsageStatusText;
            set
            {
                _shouldShowUsageStatusText = value;
                RaisePropertyChanged(() => ShouldShowUsageStatusText);
            }
        }

        public bool IsEndlessData
        {
            get => _isEndlessData;
            set
            {
                _isEndlessData = value;
                RaisePropertyChanged(() => IsEndlessData);
            }
        }

        public bool ShouldAddTopMargin
        {
            get => _shouldAddTopMargin;
            set
            {
                _shouldAddTopMargin = value;
                RaisePropertyChanged(() => ShouldAddTopMargin);
            }
        }

        /// <summary>
        /// A new command is built on every read. The model's MobileConsumer and SortOrder are
        /// converted to strings to form the parameter for the manage-plan screen, which opens
        /// modally.
        /// </summary>
        public IMvxCommand ManagePlanButtonCommand => new MvxCommand(() =>
        {
            var parameter = new MobileManagePlanViewModelParameter()
            {
                MobileConsumer = _mobile.MobileConsumer.ToString(),
                SortOrder = _mobile.SortOrder.ToString()
            };

            _navigationService.Navigate<MobileManagePlanViewModel, MobileManagePlanViewModelParameter>(parameter, MvxBundleCreator.GetNavigationBundle(NavigationType.Modal, true));
        });

        /// <summary>
        /// Shows SpeedBoostInfoText with no title and a localized OK button. A null or empty text
        /// is passed as an empty string.
        /// </summary>
        public IMvxCommand InfoIconClickedCommand => new MvxCommand(() =>
        {
            _alertService.DisplayAlert(null, !string.IsNullOrEmpty(SpeedBoostInfoText) ? SpeedBoostInfoText : string.Empty, _localizableStringsService.GetStringForKey("AlertOkText"));
        });

        /// <summary>
        /// The three button commands switch the gauge between sections without reloading anything;
        /// they only re-read the stored model.
        /// </summary>
        public IMvxCommand DataButtonCommand => new MvxCommand(() =>
        {
            SetDataViewValues();
        });

        public IMvxCommand MinutesButtonCommand => new MvxCommand(() =>
        {
            SetMinutesViewValues();
        });

        public IMvxCommand TextButtonCommand => new MvxCommand(() =>
        {
            SetTextViewValues();
        });

        public MobilePagedViewModel(ILocalizableStringsService localizableStringsService,
                                    IMvxNavigationService navigationService,
                                    IAlertService alertService)
        {
            _localizableStringsService = localizableStringsService;
            // A null navigation or alert service throws here, before any command can use it.
            _navigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));
            _alertService = alertService ?? throw new ArgumentNullException(nameof(alertService));

            // Tags the page with the Mobile product type through the base class property.
            ServiceType = ProductType.Mobile;
        }

        public void SetData(MobileModel mobile)
        {
            _mobile = mobile;
            // This assigns the backing field directly, so no change notification is raised for
            // ManageMyPlanButtonTitle at this point.
            _manageMyPlanButtonTitle = _localizableStringsService.GetStringForKey("ManageMyPlanButton");
            // The data view is shown first on every SetData call.
            SetDataViewValues();
            SetNickname();
            // A null roaming flag counts as not roaming. This runs after SetDataViewValues, so for
            // a roaming line the gauge is forced full (1) over the data percentage. Tapping the
            // data button later recomputes UsedPercentage from the data section without this
            // override.
            IsRoaming = _mobile.IsCurrentlyRoaming ?? false;
            if (_isRoaming)
                UsedPercentage = 1;
        }

        /// <summary>
        /// Fills the shared usage properties from MobileData and selects the DATA control. When
        /// MobileData is null nothing changes, so whatever values were set before remain.
        /// </summary>
        void SetDataViewValues()
        {
            if (_mobile.MobileData != null)
            {
                UsedTitleText = _localizableStringsService.GetStringForKey("DataTitle");
                UsedUnitText = _mobile.MobileData.UsedUnit;
                IsUnlimited = _mobile.MobileData.IsUnlimited ?? false;
                // A null Percentage becomes 0; a decimal such as 0.45 converts to 0.45f.
                UsedPercentage = (float)(_mobile.MobileData.Percentage ?? decimal.Zero);
                MobileControl = MobileControlType.DATA;
                RoamingTitleText = _localizableStringsService.GetStringForKey("MobileRoamingTitle");
                ViewUsageText = _localizableStringsService.GetStringForKey("MobileRoamingButton");
                // A null value is normalised to an empty string, so the binding never receives
                // null here.
                SpeedBoostInfoText = !string.IsNullOrEmpty(_mobile.MobileData.SpeedBoostInfoText) ? _mobile.MobileData.SpeedBoostInfoText : string.Empty;
                ShouldShowSpeedBoostInfoBubble = false;

                // A plan whose name equals the endless-plan constant shows total usage along with
                // the plan type and status lines. Every other plan shows used-of-allowance text
                // and hides those lines.
                if (_mobile.MobileData.Plan == StringConstants.EndlessPlan.PlanName)
                {
                    // The fixed en-NZ culture and the 0.00 pattern give two decimals with a dot
                    // separator whatever the device locale, so 3.456 reads "3.46" and 2 reads
                    // "2.00".
                    UsedValueText = string.Format(new CultureInfo("en-NZ"), "{0:0.00}", _mobile.MobileData.TotalUsed);
                    UsedFromText = StringConstants.EndlessPlan.TotalUsage;
                    ShouldShowDashSeparator = true;
                    ShouldShowPlanTypeText = true;
                    ShouldShowUsageStatusText = true;
                    IsEndlessData = true;
                    DashSeparatorText = StringConstants.EndlessPlan.DashLineText;
                    // The "Plan: " prefix is a literal, not a localized string.
                    PlanTypeText = "Plan: " + _mobile.MobileData.Plan;
                    UsageStatusText = _mobile.MobileData.TotalUsedText;
                    ShouldAddTopMargin = false;
                }
                else
                {
                    UsedValueText = string.Format(new CultureInfo("en-NZ"), "{0:0.00}", _mobile.MobileData.Used);
                    UsedFromText = _mobile.MobileData.UsedText;
                    ShouldShowDashSeparator = false;
                    ShouldShowPlanTypeText = false;
                    ShouldShowUsageStatusText = false;
                    IsEndlessData = false;
                    // Only the data view sets the top margin, so the minutes and text views keep
                    // whatever value the data view last left.
                    ShouldAddTopMargin = true;
                }
            }
        }

        /// <summary>
        /// Follows the data view's pattern for MobileMinutes and selects the MINUTES control. The
        /// endless-plan flags are cleared even when the section is null, so the endless lines
        /// disappear either way.
        /// </summary>
        void SetMinutesViewValues()
        {
            if (_mobile.MobileMinutes != null)
            {
                UsedTitleText = _localizableStringsService.GetStringForKey("MinutesTitle");
                // Interpolation uses the current culture and default formatting, unlike the fixed
                // two-decimal data value.
                UsedValueText = $"{_mobile.MobileMinutes.Used}";
                UsedFromText = _mobile.MobileMinutes.UsedText;
                UsedUnitText = _mobile.MobileMinutes.UsedUnit;
                IsUnlimited = _mobile.MobileMinutes.IsUnlimited ?? false;
                // A null Percentage again maps to 0.
                UsedPercentage = (float)(_mobile.MobileMinutes.Percentage ?? decimal.Zero);
                MobileControl = MobileControlType.MINUTES;
            }
            ShouldShowDashSeparator = false;
            ShouldShowPlanTypeText = false;
            ShouldShowUsageStatusText = false;
            IsEndlessData = false;
        }

        /// <summary>
        /// Mirrors the minutes view for MobileText and selects the TEXT control, except that the
        /// percentage is not read from the model.
        /// </summary>
        void SetTextViewValues()
        {
            if (_mobile.MobileText != null)
            {
                UsedTitleText = _localizableStringsService.GetStringForKey("TextTitle");
                UsedValueText = $"{_mobile.MobileText.Used}";
                UsedFromText = _mobile.MobileText.UsedText;
                UsedUnitText = _mobile.MobileText.UsedUnit;
                IsUnlimited = _mobile.MobileText.IsUnlimited ?? false;

                // The gauge is always drawn full for texts, whatever the model's usage.
                UsedPercentage = 1.0f;

                MobileControl = MobileControlType.TEXT;
            }
            ShouldShowDashSeparator = false;
            ShouldShowPlanTypeText = false;
            ShouldShowUsageStatusText = false;
            IsEndlessData = false;
        }

        void SetNickname()
        {
            // Falls back to the phone number when the name is null or empty. A name made only of
            // whitespace is still used as the nickname.
            if (_mobile.MobileName == null || _mobile.MobileName.Length == 0)
            {
                MobileNickName = _mobile.MobileNumber;
            }
            else
            {
                MobileNickName = _mobile.MobileName;
            }
        }
    }
}
