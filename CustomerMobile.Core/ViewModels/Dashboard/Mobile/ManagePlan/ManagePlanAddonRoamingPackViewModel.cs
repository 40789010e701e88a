/*
 * Fills a roaming add-on row. The shared add-on fields come from the base SetData, and this class
 * adds an optional pack description and a flag for showing it.
 */
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.Messages;
using CustomerMobile.Core.Models;
using CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Mobile;
using CustomerMobile.Core.Navigation;
using CustomerMobile.Core.Utilities;
using CustomerMobile.Core.ViewModels.General;
using MvvmCross.Navigation;

namespace CustomerMobile.Core.ViewModels.Dashboard.Mobile.ManagePlan
{
    public class ManagePlanAddonRoamingPackViewModel : BaseManagePlanAddonPackViewModel
    {
        string _packDescription;
        bool _showPackDescription;
        public string PackDescription
        {
            get => _packDescription;
            set
            {
                _packDescription = value;
                RaisePropertyChanged(() => PackDescription);
            }
        }
        public bool ShowPackDescription
        {
            get => _showPackDescription;
            set
            {
                _showPackDescription = value;
                RaisePropertyChanged(() => ShowPackDescription);
            }
        }
        public ManagePlanAddonRoamingPackViewModel(IMvxNavigationService navigationService) : base(navigationService)
        {
        }
        public void SetData(AddonDataPack addon, ManagePlanResponse selectedPlanResponse)
        {
            base.SetData(addon, selectedPlanResponse);
            PackDescription = addon.PackDescription;
            // Only null hides the description. For example, a PackDescription of "" still sets
            // ShowPackDescription to true, so an empty label is shown.
            ShowPackDescription = addon.PackDescription != null;
        }
    }
}
