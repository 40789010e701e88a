/*
 * Builds the manage-plan modal as five form sections from one ManagePlanResponse fetched through
 * IMobileService. Prepare stores the consumer and sort order, InitializeOnAppearing fetches with
 * them, and a non-null response is kept in _managePlanResponse and handed to SetData, which
 * rebuilds every item list and then calls SetSection. Each Add method appends item view models,
 * created through the IoC container, to one list in a fixed order, and that order is the display
 * order. The second section shows either the roaming or the national list depending on _isRoaming,
 * and SelectedRoaming and SelectedPackAtIndex change it without fetching. A messenger subscription
 * made in the constructor refetches on RefreshMobileManagePlanMessage and is removed only in
 * CloseSelf.
 */
using CustomerMobile.Core.Messages;
using CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Mobile;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels.Form;
using static MvvmCross.Mvx;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CustomerMobile.Core.ViewModels.Dashboard.Mobile.ManagePlan
{
    public class MobileManagePlanViewModel : BaseModalFormViewModel, IMobileManagePlanViewModel, MvvmCross.ViewModels.IMvxViewModel<MobileManagePlanViewModelParameter>
    {
        ILoadingAnimationService _loadingAnimationService;
        ILocalizableStringsService _localizableStringsService;
        /// <summary>
        /// Latest non-null response; every Add method reads it, so it must be set before SetData
        /// runs.
        /// </summary>
        ManagePlanResponse _managePlanResponse;
        IMobileService _mobileService;
        IAlertService _alertService;
        /// <summary>
        /// Token returned by Subscribe in the constructor. MvvmCross messenger subscriptions last
        /// only while their token is referenced, and CloseSelf passes this token to Unsubscribe.
        /// </summary>
        MvxSubscriptionToken RefreshToken;
        IMvxMessenger Messenger;

        #region View
        /// <summary>
        /// One list per kind of item. SetData replaces them all, and SetSection copies each into an
        /// array, so a change to a list shows only after SetSection runs again.
        /// </summary>
        List<FormSectionItemViewModel> _headerItemList;
        List<FormSectionItemViewModel> _nationalBodyItemList;
        List<FormSectionItemViewModel> _roamingBodyItemList;
        List<FormSectionItemViewModel> _autoAllowanceItemList;
        List<FormSectionItemViewModel> _addonsPackItemList;
        List<FormSectionItemViewModel> _footerItemList;
        /// <summary>
        /// Chooses the roaming list for the second section when true. It is first taken from
        /// IsCurrentlyRoaming and is then set by SelectedRoaming.
        /// </summary>
        bool _isRoaming;
        /// <summary>
        /// Both values come from Prepare and may be null, in which case the service is called
        /// without arguments.
        /// </summary>
        string _mobileConsumer;
        string _sortOrder;
        #endregion

        #region Close
        /// <summary>
        /// Each get builds a new command that removes the refresh subscription before running the
        /// base close command, so later refresh messages no longer reach OnRefreshMessageReceived.
        /// </summary>
        public override IMvxAsyncCommand CloseSelf => new MvxAsyncCommand(() =>
        {
            Messenger.Unsubscribe<RefreshMobileManagePlanMessage>(RefreshToken);
            return base.CloseSelf.ExecuteAsync();
        });
        #endregion

        #region LifeCycle
        public MobileManagePlanViewModel(ILoadingAnimationService loadingAnimationService,
                                         ILocalizableStringsService localizableStringsService,
                                         IMobileService mobileService,
                                         IAlertService alertService,
                                         IMvxMessenger messenger)
        {
            _loadingAnimationService = loadingAnimationService;
            _localizableStringsService = localizableStringsService;
            _mobileService = mobileService;
            _alertService = alertService;
            Messenger = messenger;
            // The subscription starts at construction, before Prepare, so a refresh message can
            // arrive before any data has loaded; the handler then fetches and builds the sections
            // itself.
            RefreshToken = Messenger.Subscribe<RefreshMobileManagePlanMessage>(OnRefreshMessageReceived);
        }

        /// <summary>
        /// The parameter must not be null. The values stored here are read only when
        /// InitializeOnAppearing calls GetMobileServiceAsync.
        /// </summary>
        public void Prepare(MobileManagePlanViewModelParameter parameter)
        {
            _mobileConsumer = parameter.MobileConsumer;
            _sortOrder = parameter.SortOrder;
            Title = _localizableStringsService.GetStringForKey("ManageMyPlanPageTitle");
        }

        /// <summary>
        /// Awaits the base work first and then loads the plan; each call refetches and rebuilds all
        /// sections.
        /// </summary>
        public override async Task InitializeOnAppearing()
        {
            await base.InitializeOnAppearing();

            await GetMobileServiceAsync(_mobileConsumer, _sortOrder);
        }

        /// <summary>
        /// Rebuilds from scratch. New lists replace the old ones, so item view models from an
        /// earlier response are dropped, not merged.
        /// </summary>
        void SetData()
        {
            _isRoaming = _managePlanResponse.IsCurrentlyRoaming;
            _headerItemList = new List<FormSectionItemViewModel>();
            _roamingBodyItemList = new List<FormSectionItemViewModel>();
            _nationalBodyItemList = new List<FormSectionItemViewModel>();
            _autoAllowanceItemList = new List<FormSectionItemViewModel>();
            _addonsPackItemList = new List<FormSectionItemViewModel>();
            _footerItemList = new List<FormSectionItemViewModel>();
            
            AddHeader();
            AddNationalBody();
            // Index 0 shows the first roaming entry by default; SelectedPackAtIndex rebuilds this
            // list for another entry.
            AddRoamingBody(0);
            AddAutoAllowance();
            AddMyPacks();
            AddFooter();

            // Must come last, because SetSection copies the lists as they stand at that moment.
            SetSection();
        }

        /// <summary>
        /// Always produces five sections in this order: header, national or roaming body, auto
        /// allowance, add-on packs, footer. A section can hold an empty array; for example, with no
        /// AutoAllowance the third section still exists but has no items.
        /// </summary>
        void SetSection()
        {
            Sections = new FormSectionViewModel[]
            {
                new FormSectionViewModel
                {
                    Items = _headerItemList.ToArray(),
                },
                new FormSectionViewModel
                {
                    Items = _isRoaming ? _roamingBodyItemList.ToArray() : _nationalBodyItemList.ToArray(),
                },
                new FormSectionViewModel
                {
                    Items = _autoAllowanceItemList.ToArray(),
                },
                new FormSectionViewModel
                {
                    Items = _addonsPackItemList.ToArray(),
                },
                new FormSectionViewModel
                {
                    Items = _footerItemList.ToArray(),
                },
            };
        }

        /// <summary>
        /// The header is added unconditionally and receives this view model as well as the
        /// response.
        /// </summary>
        void AddHeader()
        {
            ManagePlanHeaderViewModel managePlanHeaderViewModel = IoCProvider.IoCConstruct<ManagePlanHeaderViewModel>();
            managePlanHeaderViewModel.SetData(this, _managePlanResponse);
            _headerItemList.Add(managePlanHeaderViewModel);
        }

        /// <summary>
        /// index picks the Roaming entry to show and must lie within the Roaming array when that
        /// array is non-empty; with three entries, for example, 0 to 2 are valid. Clear runs first
        /// because this method runs again on each selection and must not append to the previous
        /// items.
        /// </summary>
        void AddRoamingBody(int index)
        {
            _roamingBodyItemList.Clear();
            AddRoamingCasualUsage();

            // With a null or empty Roaming array, the list holds only the roaming casual usage
            // item, if that exists.
            if (_managePlanResponse.Roaming != null && _managePlanResponse.Roaming.Length > 0)
            {
                Roaming roaming = _managePlanResponse.Roaming[index];

                // Add Roaming Summary
                RoamingSummaryViewModel roamingSummaryItemViewModel = IoCProvider.IoCConstruct<RoamingSummaryViewModel>();
                // The summary gets the entry count and the current index, for example 3 and 1 for
                // the second of three entries, along with that entry's names and summaries.
                roamingSummaryItemViewModel.SetData(this, _managePlanResponse.Roaming.Length, index, roaming.ProductName, roaming.PackSummary, roaming.RoamingSummary);
                _roamingBodyItemList.Add(roamingSummaryItemViewModel);

                // Add Roaming Data
                if (roaming.RoamingData != null)
                {
                    // The data title is hidden only when the entry has neither inbound minutes nor
                    // texts; an entry with data alone gives isHideTitle true.
                    bool isHideTitle = (roaming.RoamingInMinutes == null) && (roaming.RoamingText == null);
                    MobileRoamingPackDataViewModel mobileRoamingPackDataViewModel = IoCProvider.IoCConstruct<MobileRoamingPackDataViewModel>();
                    mobileRoamingPackDataViewModel.SetData(roaming.RoamingData, isHideTitle);
                    _roamingBodyItemList.Add(mobileRoamingPackDataViewModel);
                }

                // Add Roaming Minutes
                if (roaming.RoamingInMinutes != null && roaming.RoamingOutMinutes != null)
                {
                    // Reached only when both inbound and outbound minutes exist; either one alone
                    // adds no minutes item.
                    MobileRoamingPackMinutesViewModel mobileRoamingPackMinutesViewModel = IoCProvider.IoCConstruct<MobileRoamingPackMinutesViewModel>();
                    mobileRoamingPackMinutesViewModel.SetData(roaming.RoamingInMinutes, roaming.RoamingOutMinutes);
                    _roamingBodyItemList.Add(mobileRoamingPackMinutesViewModel);
                }

                // Add Roaming Text
                if (roaming.RoamingText != null)
                {
                    MobileRoamingPackTextsViewModel mobileRoamingPackTextViewModel = IoCProvider.IoCConstruct<MobileRoamingPackTextsViewModel>();
                    mobileRoamingPackTextViewModel.SetData(roaming.RoamingText);
                    _roamingBodyItemList.Add(mobileRoamingPackTextViewModel);
                }
            }
        }

        /// <summary>
        /// Always lands first in the roaming list, ahead of the summary, because AddRoamingBody
        /// calls it straight after clearing.
        /// </summary>
        void AddRoamingCasualUsage()
        {
            if (_managePlanResponse.Casual != null && _managePlanResponse.Casual.Roaming != null)
            {
                ManagePlanCasualUsageViewModel managePlanCasualUsageViewModel = IoCProvider.IoCConstruct<ManagePlanCasualUsageViewModel>();
                managePlanCasualUsageViewModel.SetData(_managePlanResponse.Casual.Roaming, _managePlanResponse);
                _roamingBodyItemList.Add(managePlanCasualUsageViewModel);
            }
        }

        /// <summary>
        /// The calls give the national display order: casual usage, plan summary, data, minutes,
        /// texts. Each step adds nothing when its part of the response is null.
        /// </summary>
        void AddNationalBody()
        {
            AddNationalCasualUsage();
            AddPlanSummary();
            AddMobileData();
            AddMobileMinutes();
            AddMobileText();
        }

        void AddPlanSummary()
        {
            if (_managePlanResponse.PlanDetail != null)
            {
                ManagePlanSummaryViewModel managePlanSummaryViewModel = IoCProvider.IoCConstruct<ManagePlanSummaryViewModel>();
                // ServiceID and ConsumerNumber are passed on as strings.
                managePlanSummaryViewModel.SetData(_managePlanResponse.PlanDetail, _managePlanResponse.ServiceID.ToString(), _managePlanResponse.ConsumerNumber.ToString());
                _nationalBodyItemList.Add(managePlanSummaryViewModel);
            }
        }

        void AddNationalCasualUsage()
        {
            if (_managePlanResponse.Casual != null && _managePlanResponse.Casual.National != null)
            {
                ManagePlanCasualUsageViewModel managePlanCasualUsageViewModel = IoCProvider.IoCConstruct<ManagePlanCasualUsageViewModel>();
                managePlanCasualUsageViewModel.SetData(_managePlanResponse.Casual.National, _managePlanResponse);
                _nationalBodyItemList.Add(managePlanCasualUsageViewModel);
            }
        }

        void AddMobileData()
        {
            if (_managePlanResponse.MobileData != null)
            {
                // A null IsUnlimited counts as false. So IsUnlimited null or false gives the
                // detailed data item, and only true gives the unlimited item.
                if (_managePlanResponse.MobileData.IsUnlimited.HasValue ? _managePlanResponse.MobileData.IsUnlimited.Value : false)
                {
                    ManagePlanUnlimitedViewModel managePlanUnlimitedViewModel = IoCProvider.IoCConstruct<ManagePlanUnlimitedViewModel>();
                    managePlanUnlimitedViewModel.SetData(_localizableStringsService.GetStringForKey("Data"), _managePlanResponse.MobileData.UsedText, 10);
                    _nationalBodyItemList.Add(managePlanUnlimitedViewModel);
                }
                else
                {
                    ManagePlanMobileDataViewModel managePlanMobileDataViewModel = IoCProvider.IoCConstruct<ManagePlanMobileDataViewModel>();
                    managePlanMobileDataViewModel.SetData(_managePlanResponse.MobileData);
                    _nationalBodyItemList.Add(managePlanMobileDataViewModel);
                }
            }
        }

        void AddMobileMinutes()
        {
            if (_managePlanResponse.MobileMinutes != null)
            {
                // Same rule as AddMobileData: only IsUnlimited true gives the unlimited item, here
                // with the minutes title.
                if (_managePlanResponse.MobileMinutes.IsUnlimited.HasValue ? _managePlanResponse.MobileMinutes.IsUnlimited.Value : false)
                {
                    ManagePlanUnlimitedViewModel managePlanUnlimitedViewModel = IoCProvider.IoCConstruct<ManagePlanUnlimitedViewModel>();
                    managePlanUnlimitedViewModel.SetData(_localizableStringsService.GetStringForKey("MinutesKeyText"), _managePlanResponse.MobileMinutes.UsedText, 10);
                    _nationalBodyItemList.Add(managePlanUnlimitedViewModel);
                }
                else
                {
                    ManagePlanMobileMinutesViewModel managePlanMobileMinutesViewModel = IoCProvider.IoCConstruct<ManagePlanMobileMinutesViewModel>();
                    managePlanMobileMinutesViewModel.SetData(_managePlanResponse.MobileMinutes);
                    _nationalBodyItemList.Add(managePlanMobileMinutesViewModel);
                }
            }
        }

        /// <summary>
        /// Texts always use the unlimited-style item, whatever the texts data holds, and pass 0
        /// where the data and minutes cases pass 10.
        /// </summary>
        void AddMobileText()
        {
            if (_managePlanResponse.MobileText != null)
            {
                ManagePlanUnlimitedViewModel managePlanUnlimitedViewModel = IoCProvider.IoCConstruct<ManagePlanUnlimitedViewModel>();
                managePlanUnlimitedViewModel.SetData(_localizableStringsService.GetStringForKey("MobilePlanTextsKeyText"), _managePlanResponse.MobileText.UsedText, 0);
                _nationalBodyItemList.Add(managePlanUnlimitedViewModel);
            }
        }

        /// <summary>
        /// The header is added whenever AutoAllowance exists, even if neither the data nor the
        /// roaming allowance does, so the section can hold only the header.
        /// </summary>
        void AddAutoAllowance()
        {
            if (_managePlanResponse.AutoAllowance != null)
            {
                var managePlanAutoAllowanceHeaderViewModel = IoCProvider.IoCConstruct<ManagePlanAutoAllowanceHeaderViewModel>();
                managePlanAutoAllowanceHeaderViewModel.SetData(_managePlanResponse.AutoAllowance.Title, _managePlanResponse.AutoAllowance.Subtitle);
                _autoAllowanceItemList.Add(managePlanAutoAllowanceHeaderViewModel);

                if (_managePlanResponse.AutoAllowance.DataAutoAllowance != null)
                {
                    var managePlanAutoAllowanceDataViewModel = IoCProvider.IoCConstruct<ManagePlanAutoAllowanceDataViewModel>();
                    // String interpolation turns ServiceID and ConsumerNumber into strings.
                    managePlanAutoAllowanceDataViewModel.SetData(_managePlanResponse.AutoAllowance.DataAutoAllowance, $"{_managePlanResponse.ServiceID}", $"{_managePlanResponse.ConsumerNumber}", _managePlanResponse.PhoneNumber);
                    _autoAllowanceItemList.Add(managePlanAutoAllowanceDataViewModel);
                }

                if (_managePlanResponse.AutoAllowance.RoamingAutoAllowance != null)
                {
                    var managePlanAutoAllowanceRoamingViewModel = IoCProvider.IoCConstruct<ManagePlanAutoAllowanceRoamingViewModel>();
                    managePlanAutoAllowanceRoamingViewModel.SetData(_managePlanResponse.AutoAllowance.RoamingAutoAllowance, $"{_managePlanResponse.ServiceID}", $"{_managePlanResponse.ConsumerNumber}", _managePlanResponse.PhoneNumber);
                    _autoAllowanceItemList.Add(managePlanAutoAllowanceRoamingViewModel);
                }
            }
        }

        /// <summary>
        /// Nothing is added unless Addon exists and HasAddons is true; otherwise the fourth section
        /// is empty. Inside, the header comes first, then roaming, data, voice, hotspot and speed
        /// boost packs, one item per pack, in that order.
        /// </summary>
        void AddMyPacks()
        {
            if (_managePlanResponse.Addon != null && _managePlanResponse.Addon.HasAddons)
            {
                var managePlanAddonPackHeaderViewModel = IoCProvider.IoCConstruct<ManagePlanAddonPackHeaderViewModel>();
                _addonsPackItemList.Add(managePlanAddonPackHeaderViewModel);

                if (_managePlanResponse.Addon.RoamingPacks != null && _managePlanResponse.Addon.RoamingPacks.Length > 0)
                {
                    foreach (AddonDataPack pack in _managePlanResponse.Addon.RoamingPacks)
                    {
                        var managePlanAddonRoamingPackViewModel = IoCProvider.IoCConstruct<ManagePlanAddonRoamingPackViewModel>();
                        managePlanAddonRoamingPackViewModel.SetData(pack, _managePlanResponse);
                        _addonsPackItemList.Add(managePlanAddonRoamingPackViewModel);
                    }
                }

                if (_managePlanResponse.Addon.DataPacks != null && _managePlanResponse.Addon.DataPacks.Length > 0)
                {
                    foreach (AddonDataPack pack in _managePlanResponse.Addon.DataPacks)
                    {
                        var managePlanAddonDataPackViewModel = IoCProvider.IoCConstruct<ManagePlanAddonDataPackViewModel>();
                        managePlanAddonDataPackViewModel.SetData(pack, _managePlanResponse);
                        _addonsPackItemList.Add(managePlanAddonDataPackViewModel);
                    }
                }

                if (_managePlanResponse.Addon.VoicePacks != null && _managePlanResponse.Addon.VoicePacks.Length > 0)
                {
                    foreach (AddonDataPack pack in _managePlanResponse.Addon.VoicePacks)
                    {
                        // Voice packs reuse the data-pack item type.
                        var managePlanAddonDataPackViewModel = IoCProvider.IoCConstruct<ManagePlanAddonDataPackViewModel>();
                        managePlanAddonDataPackViewModel.SetData(pack, _managePlanResponse);
                        _addonsPackItemList.Add(managePlanAddonDataPackViewModel);
                    }
                }

                if (_managePlanResponse.Addon.HotspotPack != null)
                {
                    var managePlanAddonHotspotPackViewModel = IoCProvider.IoCConstruct<ManagePlanAddonHotspotPackViewModel>();
                    // Hotspot is the only pack item that also receives the sort order stored by
                    // Prepare.
                    managePlanAddonHotspotPackViewModel.SetData(_managePlanResponse.Addon.HotspotPack, $"{_managePlanResponse.ServiceID}", $"{_managePlanResponse.ConsumerNumber}", _managePlanResponse.PhoneNumber, _sortOrder);
                    _addonsPackItemList.Add(managePlanAddonHotspotPackViewModel);
                }

                // Unlike the other pack arrays, this one has no length check, but an empty array
                // simply adds no items.
                if (_managePlanResponse.Addon.SpeedBoostPacks != null)
                {
                    foreach (AddonSpeedBoost pack in _managePlanResponse.Addon.SpeedBoostPacks)
                    {
                        var managePlanAddonDataPackViewModel = IoCProvider.IoCConstruct<ManagePlanAddonDataPackViewModel>();
                        managePlanAddonDataPackViewModel.SetData(pack, _managePlanResponse);
                        _addonsPackItemList.Add(managePlanAddonDataPackViewModel);
                    }
                }
            }
        }

        /// <summary>
        /// The footer is always added, so the last section always has exactly one item.
        /// </summary>
        void AddFooter()
        {
            var managePlanFooterViewModel = IoCProvider.IoCConstruct<ManagePlanFooterViewModel>();
            managePlanFooterViewModel.SetData(_managePlanResponse);
            _footerItemList.Add(managePlanFooterViewModel);
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Rebuilds only the roaming list for the chosen entry and then refreshes the sections.
        /// _isRoaming is unchanged, so the new list shows only while roaming is selected. A
        /// response must already be loaded, because AddRoamingBody reads _managePlanResponse.
        /// </summary>
        public void SelectedPackAtIndex(int index)
        {
            AddRoamingBody(index);
            SetSection();
        }

        /// <summary>
        /// Switches the body section between the roaming and national lists that are already built,
        /// without rebuilding them.
        /// </summary>
        public void SelectedRoaming(bool roaming)
        {
            _isRoaming = roaming;
            SetSection();
        }
        #endregion

        #region Service Calls
        /// <summary>
        /// Uses the two-argument service overload only when both values are non-null. If either is
        /// null it uses the parameterless overload; for example, a consumer with no sort order
        /// falls back to it.
        /// </summary>
        async Task GetMobileServiceAsync(string mobileConsumer, string sortOrder)
        {
            // The loading animation covers the whole fetch and is stopped before either outcome is
            // handled.
            _loadingAnimationService.Start(_localizableStringsService.GetStringForKey("GenericLoadingTitle"), false, false);
            ManagePlanResponse result = null;
            if (mobileConsumer != null && sortOrder != null)
                result = await _mobileService.GetMobileService($"{mobileConsumer}", $"{sortOrder}");
            else
                result = await _mobileService.GetMobileService();

            _loadingAnimationService.Stop();
            // A null result shows an error alert whose completion dismisses the modal views. The
            // sections are not rebuilt, so any earlier data stays.
            if (result == null)
                _alertService.DisplayAlertWithCompletionBlock(null, _localizableStringsService.GetStringForKey("GeneralAPIErrorMessage"), _localizableStringsService.GetStringForKey("AlertOkText"), DismissModalViews);
            else
            {
                _managePlanResponse = result;
                SetData();
            }
        }

        /// <summary>
        /// Returns void to fit the messenger callback. It follows the same overload rule as
        /// GetMobileServiceAsync, using the message's values, but it ignores a null result and
        /// leaves the current sections as they are.
        /// </summary>
        async void OnRefreshMessageReceived(RefreshMobileManagePlanMessage message)
        {
            ManagePlanResponse result = null;
            if (message.ConsumerNumber != null && message.SortOrder != null)
                result = await _mobileService.GetMobileService($"{message.ConsumerNumber}", $"{message.SortOrder}");
            else
                result = await _mobileService.GetMobileService();

            _loadingAnimationService.Stop();
            if (result != null)
            {
                _managePlanResponse = result;
                SetData();
            }
        }
        #endregion
    }

    #region Parameter
    /// <summary>
    /// Passed to Prepare; leaving either property null makes the load use the parameterless service
    /// call.
    /// </summary>
    public class MobileManagePlanViewModelParameter
    {
        public string MobileConsumer { get; set; }
        public string SortOrder { get; set; }
    }
    #endregion
}
