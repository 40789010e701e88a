/*
 * A form row that summarises roaming for a mobile plan and lets the user switch between roaming
 * packs. The owning manage-plan view model calls SetData with itself, the pack count, the selected
 * index and the texts to show. The localized titles are looked up there as well. When the view
 * reports a pack choice through SelectedPack, the index is stored and passed back to the parent.
 */
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels.Form;

namespace CustomerMobile.Core.ViewModels.Dashboard.Mobile.ManagePlan
{
    public class RoamingSummaryViewModel : FormSectionItemViewModel
    {
        /// <summary>
        /// Set by SetData and called by SelectedPack, so SetData must run before any pack is
        /// chosen.
        /// </summary>
        private IMobileManagePlanViewModel _parent;
        private ILocalizableStringsService _localizableStringsService;
        private string _roamingTitle;
        private string _packTabTitle;
        private string _roamingSubTitle;
        private string _roamingPackTitle;
        private string _roamingPackExpireTitle;
        /// <summary>
        /// Backing value for SelectedIndex. SelectedPack writes to it directly.
        /// </summary>
        private int _selectedIndex;
        private int _numberOfPacks;
        public string RoamingTitle
        {
            get => _roamingTitle;
            set
            {
                _roamingTitle = value;
                RaisePropertyChanged(() => RoamingTitle);
            }
        }

        public string PackTabTitle
        {
            get => _packTabTitle;
            set
            {
                _packTabTitle = value;
                RaisePropertyChanged(() => PackTabTitle);
            }
        }

        public string RoamingSubTitle
        {
            get => _roamingSubTitle;
            set
            {
                _roamingSubTitle = value;
                RaisePropertyChanged(() => RoamingSubTitle);
            }
        }

        public string RoamingPackTitle
        {
            get => _roamingPackTitle;
            set
            {
                _roamingPackTitle = value;
                RaisePropertyChanged(() => RoamingPackTitle);
            }
        }

        public string RoamingPackExpireTitle
        {
            get => _roamingPackExpireTitle;
            set
            {
                _roamingPackExpireTitle = value;
                RaisePropertyChanged(() => RoamingPackExpireTitle);
            }
        }


        public int SelectedIndex
        {
            get => _selectedIndex;
            set
            {
                _selectedIndex = value;
                RaisePropertyChanged(() => SelectedIndex);
            }
        }

        public int NumberOfPacks
        {
            get => _numberOfPacks;
            set
            {
                _numberOfPacks = value;
                RaisePropertyChanged(() => NumberOfPacks);
            }
        }

        public RoamingSummaryViewModel(ILocalizableStringsService localizableStringsService)
        {
            _localizableStringsService = localizableStringsService;
           
        }

        /// <summary>
        /// The pack title and pack summary are shown as given, and RoamingSubTitle takes the
        /// roaming summary text. Only the two titles come from localized keys.
        /// </summary>
        public void SetData(IMobileManagePlanViewModel parent, int numberOfPacks, int selectedIndex, string packTitle, string packSummary, string roamingSummary)
        {
            _parent = parent;
            PackTabTitle = _localizableStringsService.GetStringForKey("RoamingPack");
            SelectedIndex = selectedIndex;
            NumberOfPacks = numberOfPacks;
            RoamingTitle = _localizableStringsService.GetStringForKey("RoamingSummary");
            RoamingSubTitle = roamingSummary;
            RoamingPackTitle = packTitle;
            RoamingPackExpireTitle = packSummary;
        }
        
        /// <summary>
        /// Writes the backing field rather than the property, so no SelectedIndex change
        /// notification is raised here. The index is then forwarded to the parent's
        /// SelectedPackAtIndex.
        /// </summary>
        public void SelectedPack(int index)
        {
            _selectedIndex = index;
            _parent.SelectedPackAtIndex(index);
        }
    }
}
