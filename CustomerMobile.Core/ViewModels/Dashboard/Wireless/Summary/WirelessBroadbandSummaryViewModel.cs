/*
 * Builds the modal top-up summary screen from a WirelessBroadband model passed in through Prepare.
 * SetData sets the title and turns the model's active and used top-up arrays into row view models
 * built through the MvvmCross IoC container. It then fills Sections with an active section and a
 * used section, using a one-row placeholder wherever a list is empty. The active rows' progress is
 * started at most once per Prepare, tracked by _hasAnimated.
 */
using System.Collections.Generic;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels.Form;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using BroadbandModels = CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Wireless;

namespace CustomerMobile.Core.ViewModels.Dashboard.Wireless.Summary
{
    public class WirelessBroadbandSummaryViewModel : BaseModalFormViewModel, IMvxViewModel<BroadbandModels.WirelessBroadband>
    {
        BroadbandModels.WirelessBroadband _wirelessBroadband;
        ILocalizableStringsService _localizableStringsService;
        /// <summary>
        /// Reset by Prepare so a newly passed model animates again; blocks repeated starts from the
        /// animation trigger.
        /// </summary>
        bool _hasAnimated;

        public IMvxCommand TriggerAnimationCommand
        {
            // A new command is created on every get, so the once-only rule lives in the shared
            // _hasAnimated field rather than in the command.
            get => new MvxCommand(async () =>
            {
                if (!_hasAnimated)
                {
                    _hasAnimated = true;
                    StartProgressAnimation();
                }
            });
        }

        /// <summary>
        /// Both lists start empty and are replaced only when the model has entries, so SetSections
        /// can test Count without null checks.
        /// </summary>
        List<WirelessBroadbandActiveTopUpItemViewModel> _activeTopUpItems = new List<WirelessBroadbandActiveTopUpItemViewModel>();
        List<WirelessBroadbandUsedTopUpItemViewModel> _usedTopUpItems = new List<WirelessBroadbandUsedTopUpItemViewModel>();


        public WirelessBroadbandSummaryViewModel(ILocalizableStringsService localizableStringsService)
        {
            _localizableStringsService = localizableStringsService;
        }

        public void Prepare(BroadbandModels.WirelessBroadband wirelessBroadband)
        {
            _wirelessBroadband = wirelessBroadband;
            _hasAnimated = false;
            // Prepare must run before SetData, because SetData reads _wirelessBroadband without a
            // null check.
            SetData();
        }

        public void SetData()
        {
            Title = _localizableStringsService.GetStringForKey(LocalizableStrings.TopUpSummaryPageTitle);

            SetTopUpLists();
            SetSections();
        }

        void SetTopUpLists()
        {
            if (_wirelessBroadband.ActiveTopUps != null &&
               _wirelessBroadband.ActiveTopUps.Length > 0)
            {
                var activeTopUpItems = new List<WirelessBroadbandActiveTopUpItemViewModel>();

                foreach (var activeTopUpItem in _wirelessBroadband.ActiveTopUps)
                {
                    // IoCConstruct supplies the row's constructor dependency, the localised
                    // strings service.
                    var activeTopUpItemViewModel = Mvx.IoCProvider.IoCConstruct<WirelessBroadbandActiveTopUpItemViewModel>();
                    activeTopUpItemViewModel.SetData(activeTopUpItem);
                    activeTopUpItems.Add(activeTopUpItemViewModel);
                }
                _activeTopUpItems = activeTopUpItems;
            }

            if (_wirelessBroadband.UsedTopUps != null &&
               _wirelessBroadband.UsedTopUps.Length > 0)
            {
                var usedTopUpItems = new List<WirelessBroadbandUsedTopUpItemViewModel>();
                foreach(var usedTopUpItem in _wirelessBroadband.UsedTopUps)
                {
                    var usedTopUpItemViewModel = Mvx.IoCProvider.IoCConstruct<WirelessBroadbandUsedTopUpItemViewModel>();
                    usedTopUpItemViewModel.SetData(usedTopUpItem);
                    usedTopUpItems.Add(usedTopUpItemViewModel);
                }
                _usedTopUpItems = usedTopUpItems;
            }
        }

        /// <summary>
        /// Four cases: both lists filled, only active, only used, or neither. Each empty side is
        /// replaced by a placeholder carrying the NoActiveTopUp or NoUsedTopUp message, so each of
        /// the two sections shows at least one row.
        /// </summary>
        void SetSections()
        {
            if (_activeTopUpItems.Count > 0)
            {
                if (_usedTopUpItems.Count > 0)
                {
                    ShowSections(_activeTopUpItems, _usedTopUpItems);
                }
                else
                    ShowSections(_activeTopUpItems, GetEmptyListFor(_localizableStringsService.GetStringForKey(LocalizableStrings.NoUsedTopUp)));

            }
            else if (_usedTopUpItems.Count > 0)
            {
                ShowSections(GetEmptyListFor(_localizableStringsService.GetStringForKey(LocalizableStrings.NoActiveTopUp)), _usedTopUpItems);
            }
            else
            {
                ShowSections(
                    GetEmptyListFor(_localizableStringsService.GetStringForKey(LocalizableStrings.NoActiveTopUp)),
                    GetEmptyListFor(_localizableStringsService.GetStringForKey(LocalizableStrings.NoUsedTopUp)));
            }
        }

        /// <summary>
        /// Generic over the two item types so either side can take real rows or the placeholder
        /// list. The active section always comes first, and only the used section gets the model's
        /// TopUpSummaryDisplayText as its footer.
        /// </summary>
        void ShowSections<T, G>
        (List<T> activeList, List<G> usedList)
        where T : FormSectionItemViewModel
        where G : FormSectionItemViewModel
        {
            var activeTopUpSection = _localizableStringsService.GetStringForKey(LocalizableStrings.ActiveTopUpSectionTitle);
            var usedTopUpSection = _localizableStringsService.GetStringForKey(LocalizableStrings.UsedTopUpSectionTitle);

            Sections = new FormSectionViewModel[] {
                new FormSectionViewModel{Items = activeList.ToArray(), HeaderText = activeTopUpSection},
                new FormSectionViewModel{Items = usedList.ToArray(), HeaderText = usedTopUpSection, FooterText = _wirelessBroadband.TopUpSummaryDisplayText}
            };
        }

        /// <summary>
        /// Wraps a single placeholder row in a list so it fits ShowSections.
        /// </summary>
        private List<WirelessBroadbandEmptyTopUpViewModel> GetEmptyListFor(string emptyListTitle)
        {
            var emptyList = new List<WirelessBroadbandEmptyTopUpViewModel>();
            WirelessBroadbandEmptyTopUpViewModel emptyTopUpViewModel = Mvx.IoCProvider.IoCConstruct<WirelessBroadbandEmptyTopUpViewModel>();
            emptyTopUpViewModel.SetData(emptyListTitle);
            emptyList.Add(emptyTopUpViewModel);
            return emptyList;
        }

        /// <summary>
        /// Only active rows have progress; used rows are not touched.
        /// </summary>
        void StartProgressAnimation()
        {
            foreach (WirelessBroadbandActiveTopUpItemViewModel activeTopUpItem in _activeTopUpItems)
            {
                activeTopUpItem.StartProgressAnimation();
            }
        }
    }
}
