/*
 * Fills an add-on data pack row. The shared add-on fields come from the base SetData, and this
 * class adds the usage buckets and a flag for whether to draw a usage graph for them.
 */
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.Messages;
using CustomerMobile.Core.Models;
using CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Mobile;
using CustomerMobile.Core.Navigation;
using CustomerMobile.Core.Utilities;
using CustomerMobile.Core.ViewModels.General;
using MvvmCross.Navigation;
using System.Collections.Generic;

namespace CustomerMobile.Core.ViewModels.Dashboard.Mobile.ManagePlan
{
    public class ManagePlanAddonDataPackViewModel : BaseManagePlanAddonPackViewModel
    {
		List<ProductBreakdownItem> _usageBuckets;
		bool _showUsageGraph;
        public List<ProductBreakdownItem> UsageBuckets
        {
			get => _usageBuckets;
			set
			{
				_usageBuckets = value;
				RaisePropertyChanged(() => UsageBuckets);
			}
        }
        public bool ShowUsageGraph
        {
			get => _showUsageGraph;
			set
			{
				_showUsageGraph = value;
				RaisePropertyChanged(() => ShowUsageGraph);
			}
		}
        public ManagePlanAddonDataPackViewModel(IMvxNavigationService navigationService) : base(navigationService)
        {
        }
        public void SetData(AddonDataPack addon, ManagePlanResponse selectedPlanResponse)
        {
            base.SetData(addon, selectedPlanResponse);
            // Copies the buckets into a new list, so the bound list is not the addon's own
            // collection; a null source stays null. An empty source still gives an empty list and
            // sets ShowUsageGraph to true, because only null hides the graph.
            UsageBuckets = addon.UsageBuckets == null ? null : new List<ProductBreakdownItem>(addon.UsageBuckets);
            ShowUsageGraph = addon.UsageBuckets != null;
        }
    }
}
