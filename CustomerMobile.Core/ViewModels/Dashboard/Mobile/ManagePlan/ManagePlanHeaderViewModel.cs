/*
 * Backs the header of the manage-plan screen: the phone number, an editable nickname and a
 * roaming/national switch. SetData must be called first. It keeps the parent screen, which is told
 * of switch taps through SelectedRoaming, copies the response fields and sets the localized switch
 * labels. Editing the nickname opens an input alert. A non-blank entry is sent to the mobile
 * service in the background and the dashboard is flagged to refresh, but the shown nickname
 * changes only after the service reports success.
 */
using System;
using MvvmCross.Commands;
using CustomerMobile.Core.Models.WebResponses;
using CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Mobile;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels.Form;

namespace CustomerMobile.Core.ViewModels.Dashboard.Mobile.ManagePlan
{
    public class ManagePlanHeaderViewModel : FormSectionItemViewModel
    {
        private ILocalizableStringsService _localizableStringsService;
        private IAlertService _alertService;
        private ILoadingAnimationService _loadingAnimationService;
        private IMobileService _mobileService;
        private IProductService _productService;
        /// <summary>
        /// SetData sets the parent, so the switch commands need SetData to have run before they can
        /// report a selection.
        /// </summary>
        private IMobileManagePlanViewModel _parent;
        /// <summary>
        /// The nickname alert uses this text as its message and again as its last argument.
        /// </summary>
        private string _nicknameModalText;
        private bool _isNickNameSet;
        private string _nickname;
        private string _phoneNumber;
        /// <summary>
        /// Consumer number held as text and sent along with nickname updates.
        /// </summary>
        private string _consumerNumber;
        private bool _isCurrentlyRoaming;
        private bool _isRoamingSelected;
        private string _roamingSwitcherText;
        private string _nationalSwitcherText;

        public bool IsNickNameSet
        {
            get => _isNickNameSet;
            set
            {
                _isNickNameSet = value;
                RaisePropertyChanged(() => IsNickNameSet);
            }
        }

        public string Nickname
        {
            get => _nickname;
            set
            {
                _nickname = value;
                RaisePropertyChanged(() => Nickname);
            }
        }

        public string PhoneNumber
        {
            get => _phoneNumber;
            set
            {
                _phoneNumber = value;
                RaisePropertyChanged(() => PhoneNumber);
            }
        }

        public string ConsumerNumber
        {
            get => _consumerNumber;
            set
            {
                _consumerNumber = value;
                RaisePropertyChanged(() => ConsumerNumber);
            }
        }

        public bool IsCurrentlyRoaming
        {
            get => _isCurrentlyRoaming;
            set
            {
                _isCurrentlyRoaming = value;
                RaisePropertyChanged(() => IsCurrentlyRoaming);
            }
        }

        public bool IsRoamingSelected
        {
            get => _isRoamingSelected;
            set
            {
                _isRoamingSelected = value;
                RaisePropertyChanged(() => IsRoamingSelected);
            }
        }

        public string RoamingSwitcherText
        {
            get => _roamingSwitcherText;
            set
            {
                _roamingSwitcherText = value;
                RaisePropertyChanged(() => RoamingSwitcherText);
            }
        }

        public string NationalSwitcherText
        {
            get => _nationalSwitcherText;
            set
            {
                _nationalSwitcherText = value;
                RaisePropertyChanged(() => NationalSwitcherText);
            }
        }

        public IMvxCommand EditNickNameButtonCommand => new MvxCommand(() =>
        {
            // The alert has a null title. The current nickname is pre-filled only when the
            // response marked one as set; otherwise the initial value is null.
            _alertService.DisplayAlertWithInput(null, _nicknameModalText, _localizableStringsService.GetStringForKey("NickNameSaveButton"), _localizableStringsService.GetStringForKey("Cancel"), _isNickNameSet ? _nickname : null, _nicknameModalText,
                new MvxCommand<string>((param) =>
                {
                    // Blank or whitespace-only input is ignored.
                    if (!string.IsNullOrWhiteSpace(param))
                    {
                        // This call is not awaited, so the refresh flag below is set at once,
                        // before the service has answered.
                        UpdateNicknameAsync(_consumerNumber, param);
                        _productService.RefreshDashboardOnAppear = true;
                    }
                }));
        });

        public IMvxCommand RoamingSwitcherCommand => new MvxCommand(() =>
        {
            // Choosing the roaming side sets the local flag and then passes true to the parent.
            IsRoamingSelected = true;
            _parent.SelectedRoaming(IsRoamingSelected);
        });

        public IMvxCommand NationalSwitcherCommand => new MvxCommand(() =>
        {
            IsRoamingSelected = false;
            _parent.SelectedRoaming(IsRoamingSelected);
        });

        public ManagePlanHeaderViewModel(ILocalizableStringsService localizableStringsService, IAlertService alertService,
                                         ILoadingAnimationService loadingAnimationService, IMobileService mobileService,
                                         IProductService productService)
        {
            _localizableStringsService = localizableStringsService;
            _alertService = alertService;
            _loadingAnimationService = loadingAnimationService;
            _mobileService = mobileService;
            _productService = productService;
        }

        public void SetData(IMobileManagePlanViewModel parent, ManagePlanResponse managePlanResponse)
        {
            _parent = parent;
            // These two values are written straight to the fields, so no change notification is
            // raised for them.
            _isNickNameSet = managePlanResponse.IsNickNameSet;
            _nicknameModalText = managePlanResponse.NicknameModalText;

            // Interpolation turns the consumer number into a string, and a null value becomes an
            // empty string.
            _consumerNumber = $"{managePlanResponse.ConsumerNumber}";

            // PhoneNumber must be set before SetNickname, because SetNickname compares the
            // nickname with the stored phone number.
            PhoneNumber = managePlanResponse.PhoneNumber;
            SetNickname(managePlanResponse.NickName);

            SetRoaming(managePlanResponse);

            RoamingSwitcherText = _localizableStringsService.GetStringForKey("MobileRoamingText");
            NationalSwitcherText = _localizableStringsService.GetStringForKey("MobileNationalText");
        }

        private void SetRoaming(ManagePlanResponse managePlanResponse)
        {
            // The header shows roaming when the device is roaming or a roaming pack is active, but
            // the switch starts on the roaming side only when actually roaming. With a pack active
            // and no roaming, IsCurrentlyRoaming is true and IsRoamingSelected is false.
            IsCurrentlyRoaming = managePlanResponse.IsCurrentlyRoaming || managePlanResponse.IsRoamingPackActive;
            IsRoamingSelected = managePlanResponse.IsCurrentlyRoaming;
        }

        private void SetNickname(String nickname)
        {
            // An empty nickname, or one equal to the phone number, is replaced by a localized
            // default label.
            if (nickname.Length > 0 && !nickname.Equals(_phoneNumber))
            {
                Nickname = nickname;
            }
            else
            {
                Nickname = _localizableStringsService.GetStringForKey("ManagePlanMyMobile");
            }
        }

        private async void UpdateNicknameAsync(string consumerID, string nickname)
        {
            _loadingAnimationService.Start("");
            var gotNickname = await _mobileService.UpdateNickname(nickname, consumerID);
            _loadingAnimationService.Stop();

            // The label changes only when the service returns true; on false the old nickname
            // stays.
            if (gotNickname)
            {
                SetNickname(nickname);
            }
        }
    }
}
